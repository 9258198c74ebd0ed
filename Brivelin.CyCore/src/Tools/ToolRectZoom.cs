/*
 * A zoom tool: the user drags a rectangle in a view, and on left-button release the view zooms to
 * that rectangle.
 */
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyCore.Cursors;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyCore.Tools {
    public class ToolRectZoom : ToolRectangleFromView {
        #region Constructor
        public ToolRectZoom(Document doc, BFoil foil) : base(doc, foil) {
        }
        #endregion

        #region Tool Overrides
        public override Tool.Result OnMouseUp(object sender, MouseEventArgs e, IViewMapGeo viewMap, ContextMenu contextMenu) {
            ViewMapGeo viewMapGeo = viewMap as ViewMapGeo;
            if (e.Button == MouseButtons.Left && viewMapGeo != null && StartPoint != null) {
                BBox2 bBox2D = null;
                // The box is built in view-side coordinates: device pixels in a 3D view, view
                // coordinates in a 2D view. Min and max sort the corners, so a start at (200,50)
                // and an end at (100,150) give the box 100,50 to 200,150.
                if (viewMap is ViewMap3D) {
                    Point pDC1 = viewMapGeo.WCtoDC(StartPoint);
                    Point pDC2 = viewMapGeo.WCtoDC(currentPoint);
                    bBox2D = new BBox2(Util.Min(pDC1.X, pDC2.X), Util.Min(pDC1.Y, pDC2.Y), Util.Max(pDC1.X, pDC2.X), Util.Max(pDC1.Y, pDC2.Y));
                } else {
                    ViewMap2D viewMap2D = viewMap as ViewMap2D;
                    if (viewMap2D != null) {
                        Vector2 pViewMan1 = viewMap2D.VD(StartPoint);
                        Vector2 pViewMan2 = viewMap2D.VD(currentPoint);
                        bBox2D = new BBox2(Util.Min(pViewMan1.x, pViewMan2.x), Util.Min(pViewMan1.y, pViewMan2.y), Util.Max(pViewMan1.x, pViewMan2.x), Util.Max(pViewMan1.y, pViewMan2.y));
                    }
                }
                if (bBox2D != null) {
                    viewMapGeo.ZoomRect(bBox2D);
                }

                UpdateAllViews(ViewUpdateReason.ClearCursor);
                return Tool.Result.Done;
            }
            // Other buttons, non-geometric views or a drag without a start point fall through to
            // the base tool.
            return base.OnMouseUp(sender, e, viewMap, contextMenu);
        }
        #endregion
    }
}
