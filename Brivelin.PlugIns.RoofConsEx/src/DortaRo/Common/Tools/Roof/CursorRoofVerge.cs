/*
 * Draws the cursor preview for the roof verge tool, with all geometry and the click step read from
 * the tool. In 2D it shows the roof surface under the pointer until the first click, and after
 * that only the tool's cursor lines. In 3D it draws every cursor polygon as a slab and every
 * cursor line as its own line object.
 */
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyGUI;
using System.Drawing;
using Brivelin.CyCore.Collections;
using Brivelin.CyVisu;
using Brivelin.CyAEC.Elements;
using Brivelin.CyVisu.Public;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyRoof;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.PrilaZo;

namespace DortaRo.Common.Tools.Roof
{
    public class CursorRoofVerge : Cursor3dUniversal
    {
        public CursorRoofVerge(Tool tool)
            : base(tool)
        {
        }
        protected override void Draw2DPrimitives(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
           // Any tool other than ToolRoofVerge makes both draw methods return without drawing.
           ToolRoofVerge theTool =  Tool as ToolRoofVerge;
           if (theTool == null)
           {
               return;
           }
           
           
           // At click step 0 the roof surface under the point is highlighted instead of verge
           // lines.
           if (theTool.ClickStep == 0)
           {
               this.DrawRoofSurface2D(theTool, point);
           }
           else
           {
               // Unlike the 3D view, the 2D view draws only the lines, not the cursor polygons.
               foreach (Line3 line in theTool.CursorLines)
               {
                   this.DrawLine2D(line.p1, line.p2);
               }
           }

        }

        protected override void Draw3DPrimitives(Vector3 point)
        {
            ToolRoofVerge theTool = Tool as ToolRoofVerge;
            if (theTool == null)
            {
                return;
            }
            // Every slab gets the same vertical normal (0,0,1).
            Vector3 normal = new Vector3(0, 0, 1);
            foreach (Poly3 poly in theTool.CursorPolyList)
            {
                LocalDrawSlab3D(poly, normal, null, 0);
            }

            foreach (Line3 line in theTool.CursorLines)
            {
                Create3DLine(line, null);
            }

        }

        /// <summary>
        /// Adds a bounded segment with line3's endpoints to visuObject's 3D lines; a colour is
        /// applied only if color4 is not null.
        /// </summary>
        private void Create3DLine(Line3 line3, Color4 color4)
        {
            ColoredLine3 scrapHoleCursor = new ColoredLine3();
            if (color4 != null)
            {
                scrapHoleCursor.Color = color4;
            }
            scrapHoleCursor.Line.p1.CopyValuesFrom(line3.p1);
            scrapHoleCursor.Line.p2.CopyValuesFrom(line3.p2);
            scrapHoleCursor.Endless = false;
            scrapHoleCursor.ParentNode = visuObject;
            visuObject.Lines3D.Add(scrapHoleCursor);
        }
    }
}
