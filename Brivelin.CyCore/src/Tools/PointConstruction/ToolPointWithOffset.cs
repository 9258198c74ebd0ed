/*
 * Takes a start point and a second point, then asks for an offset length in a dialog and moves the
 * second point along the line from the start point so it lies exactly that far away. The tool that
 * created it is kept for callers through ParentTool. Cursor colour and status bar text follow how
 * many points have been taken.
 */
using System;
using System.Drawing;
using System.Text;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.CyVisu;

namespace Brivelin.CyCore.Tools.PointConstruction
{
    public class ToolPointWithOffset : ToolTwoPoints
    {
        private Tool _parent;

        // Methods ***********************************************************************
        // Construction and destruction **************************************************

        public ToolPointWithOffset(Tool tool, Document doc, BFoil foil, string undoText)
            : base(doc, foil, undoText, null, ExclusiveMode.Nestable)
        {
            // Working-plane restriction is switched off for this tool.
            restrictToWorkingPlane = false;
            _parent = tool;
            cursor = new CursorStandard(this, CursorStandard.CursorType.RubberArrow);
        }


        // Manipulation ******************************************************************

        protected override Result TransferPoint(Vector3 point)
        {
            base.TransferPoint(point);

            if (Count == 1)
            {
                // After the first point only the cursor line colour changes.
                cursor.LineColor = Color.LimeGreen;
            }

            if (Count >= 2)
            {
                System.Windows.Forms.Form parent = CurrentViewMap.View as System.Windows.Forms.Form;
                // The dialog is prefilled with the picked distance. Example: start (0,0,0) and
                // current (3,4,0) give 5; entering 10 scales the direction to length 10 and the
                // point becomes (6,8,0).
                double offset = startPoint.GetDistanceTo(currentPoint);
                EditValueDialog dlg = new EditValueDialog(offset);

                dlg.Title = ResourceHelper.GetString("strOffsetInput");
                dlg.ValueType = NumericValueType.Length;

                if (dlg.ShowDialog(parent) == System.Windows.Forms.DialogResult.OK)
                {
                    offset = dlg.CurrentValue;
                    Vector3 vDir = currentPoint - startPoint;
                    vDir.Length = offset;
                    currentPoint = startPoint.Translated(vDir);
                    return Result.Point;
                }
                else
                {
                    // Cancelling aborts the tool rather than keeping the unscaled point.
                    return Result.Abort;
                }
            }
            // With fewer than two points, input goes on.
            return Result.GoOn;
        }

        public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
        {
        }

        public override void SetStatusbarText()
        {
            // Only zero or one collected points set a status text; later counts leave it
            // unchanged.
            if (count == 0)
            {
                Application.StatusbarText = ResourceHelper.GetString("strStatusToolPointWithOffsetPoint1");
            }
            else if (count == 1)
            {
                Application.StatusbarText = ResourceHelper.GetString("strStatusToolPointWithOffsetPoint2");
            }
        }

        public Tool ParentTool
        {
            get
            {
                return _parent;
            }
        }
    }
}
