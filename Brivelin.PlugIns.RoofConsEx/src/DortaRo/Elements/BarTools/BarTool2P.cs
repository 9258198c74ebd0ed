/*
 * Places a bar from exactly two clicks, reusing the axis, matrix and insertion logic of
 * BarToolBase. The first transferred point becomes P1 and switches the cursor to a bar preview.
 * The second becomes P2, calls InsertBar and clears the polygon so the next click starts a new
 * bar. In the top view, each target point also rebuilds a horizontal reference plane at the
 * working-plane height.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.PlugIns.RoofConsEx;
using DortaRo.Common.Tools;
using DortaRo.Elements.BarElements;
using ResourceHelper = Brivelin.PlugIns.RoofConsEx.ResourceHelper;

namespace DortaRo.Elements.BarTools
{
    /// <summary>
    /// Summary description for BalkenTool.
    /// </summary>
    public class BarTool2P : BarToolBase
    {
        /// <summary>
        /// BarTool2P
        /// </summary>
        /// <param name="foil">
        /// BFoil.
        /// </param>
        public BarTool2P(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, Brivelin.CyCore.Tools.Tool.ExclusiveMode exclusiveMode, BarBaseProperties barProps) :
            base(doc, foil, undoText, cursor, exclusiveMode, barProps)
        {
            // Flags are cleared first so only the crosswire remains set, with no preview flags
            // left over.
            this.UniversalCursor3D.CursorFlags = 0;
            this.UniversalCursor3D.CursorFlags = Cursor3dUniversalFlags.crosswire;
        }

        public override void Menu_CancelClick(object sender, EventArgs e)
        {
            // Views are refreshed before the tool is popped so no leftover preview stays on
            // screen.
            UpdateAllViews(ViewUpdateReason.Default);
            document.ToolStack.Pop(Brivelin.CyCore.Tools.Tool.Result.Cancel);
        }
        protected override void SetTargetPoint(IViewMapGeo viewMap)
        {
            // Outside the top view the plane is set to null, so GetBarMatrix builds its frame from
            // the bar axis itself.
            if (CurrentViewMap.ViewMan is Brivelin.CyCore.ViewManTopView)
            {

                // Mit dem ersten Punkt wird der Höhe der Referencplane gesetzt
                // Da wir hier 2D sind, können wir nur neue WorkingPlanes erzeugen, nicht aber eine "richtige" Referencplane
                ReferenceplaneMatrix = Matrix34.Translation(currentPoint.x, currentPoint.y, foil.WorkingPlane.PlanePoint.z);
                ReferenceplaneMatrixInvers = Matrix34.Invert(ReferenceplaneMatrix);

                // The plane normal is the frame's Z axis, which points straight up because the
                // matrix is a pure translation.
                referencePlane = new Brivelin.CyMath.PlanePN(ReferenceplaneMatrix.Origin, ReferenceplaneMatrix.MultNormalNotNormalize(Vector3.unitZ));

            }
            else
            {
                referencePlane = null;
            }
            // The base call runs after the plane is set, so any snapping or projection it performs
            // uses the new plane.
            base.SetTargetPoint(viewMap);
        }
        protected override Brivelin.CyCore.Tools.Tool.Result TransferPoint(Vector3 point)
        {
            // The base call adds the point, so Count already includes this click in the checks
            // below.
            base.TransferPoint(point);

            // Fist point
            if (Count == 1)
            {
                P1 = new Vector3(targetPoint);

                this.UniversalCursor3D.CursorFlags = 0;
                // Once a start point exists, the cursor also draws the bar solid and its wireframe
                // as a live preview.
                this.UniversalCursor3D.CursorFlags = Cursor3dUniversalFlags.barEle | Cursor3dUniversalFlags.crosswire | Cursor3dUniversalFlags.barEleWireframe;
            }
            else if (Count > 1)
            {

                P2 = new Vector3(targetPoint);

                // Passing true lets the bar's X length be edited in the dialog; null adds no extra
                // property sets.
                InsertBar(true, null);

                // Clearing the points brings Count back to zero, so the next click is treated as a
                // first point again.
                Poly.Points.Clear();
                return Result.OK;
            }
            return Result.OK;
        }
        /// <summary>
        /// Escape and placement-key handling are all done in BarToolBase.OnKeyDown.
        /// </summary>
        public override Brivelin.CyCore.Tools.Tool.Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            return base.OnKeyDown(sender, e, viewMap);

        }
        public override void SetStatusbarText()
        {
            base.SetStatusbarText();
            // The prompt follows Count: 0 asks for the start point, 1 for the end point, and any
            // higher count keeps the base text.
            if (Count == 0)
                Brivelin.CyCore.Application.StatusbarText = ResourceHelper.GetString("strBarEleEnterPoint1");
            else if (Count == 1)
                Brivelin.CyCore.Application.StatusbarText = ResourceHelper.GetString("strBarEleEnterPoint2");
        }
    }
}
