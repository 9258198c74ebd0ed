/*
 * Ends a rectangle drag in a 3D view by raytracing the dragged area. Dragging and cursor handling
 * are inherited from ToolRectangleFromView. On a left-button release with a start point, the world
 * start point and current point are converted to device pixels and passed to ViewMap3D.Raytrace.
 */
using System.Windows.Forms;
using System.Drawing;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore.Cursors;

namespace Brivelin.CyCore.Tools
{
   /// <summary>
   /// Handels the Raytrace render process of the 3D View
   /// </summary>
   public class ToolRectRender : ToolRectangleFromView
   {
      #region Construction

      public ToolRectRender (Document doc, BFoil foil) 
         : base (doc, foil)
      {
      }
      #endregion

      #region Overrides and implementation
      public override Result OnMouseUp (object sender, MouseEventArgs e, IViewMapGeo viewMap, ContextMenu contextMenu)
      {
         ViewMapGeo viewMapGeo = viewMap as ViewMapGeo;

         if (e.Button == MouseButtons.Left && viewMapGeo != null && StartPoint != null)
         {
            ViewMap3D viewMap3D = viewMap as ViewMap3D;

            if (viewMap3D != null)
            {
               UpdateAllViews (ViewUpdateReason.ClearCursor);
                  
               Point pixStartPt = viewMapGeo.WCtoDC (StartPoint);
               Point pixEndPt = viewMapGeo.WCtoDC (currentPoint);
                  
               viewMap3D.Raytrace (pixStartPt.X, pixStartPt.Y, pixEndPt.X, pixEndPt.Y, true);
            }

            // Done is returned even when the view is a ViewMapGeo but not a ViewMap3D, so the tool
            // ends without rendering in that case.
            return Result.Done;
         }
         else
            return base.OnMouseUp (sender, e, viewMap, contextMenu);
      }
      #endregion
   }
}
