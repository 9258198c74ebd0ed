/*
 * Draws the cursor preview for a roof-hole tool, taking all geometry and the click step from the
 * tool. In 2D it shows the roof surface under the pointer until the first click, and after that
 * the closed outlines in the tool's cursor polygon list. In 3D it draws the tool's cursor polygons
 * as slabs and adds each of its cursor lines as a separate line object.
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
    public class CursorRoofHole : Cursor3dUniversal
    {
        public CursorRoofHole(Tool tool)
            : base(tool)
        {
        }
        protected override void Draw2DPrimitives(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
        {
           // Only a ToolRoofHolesBase supplies the click step and cursor geometry; any other tool
           // makes this method draw nothing.
           ToolRoofHolesBase theTool =  Tool as ToolRoofHolesBase;
           if (theTool == null)
           {
               return;
           }

           // Pen colour and width are read from the tool on every draw before any line is drawn.
           this.lineColor = theTool.CursorLineColor;
           this.lineWidth = theTool.CursorLineWidth;

           // At click step 0 there is no hole outline yet, so the roof surface under the point is
           // shown instead.
           if (theTool.ClickStep == 0)
           {
               this.DrawRoofSurface2D(theTool, point);
           }
           else
           {
               
               foreach (Poly3 poly in theTool.CursorPolyList)
               {
                   int i = 0;
                   int j = 0;

                   for (i = 0; i < poly.Points.Count; i++)
                   {
                       // The modulo wraps the last vertex back to the first so each polygon is
                       // drawn closed; with 4 points, i = 3 gives j = 0.
                       j = (i + 1) % poly.Points.Count;

                       this.DrawLine2D(poly.Points[i], poly.Points[j]);

                   }
               }
           }

        }

        protected override void Draw3DPrimitives(Vector3 point)
        {
            ToolRoofHolesBase theTool = Tool as ToolRoofHolesBase;
            if (theTool == null)
            {
                return;
            }
            // The same vertical normal (0,0,1) is passed for every cursor polygon.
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
        /// Creates a bounded segment (Endless is false) from line3's endpoints, parents it to
        /// visuObject and adds it to that object's 3D lines; the colour is set only when one is
        /// given.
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
