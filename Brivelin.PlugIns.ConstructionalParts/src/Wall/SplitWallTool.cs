/*
 * Splits a chosen wall into two walls at a picked point on its center line, as one undoable
 * action. TransferPoint checks the wall that the chosen-wall base class provides and projects the
 * pick onto the center line. It then replaces the wall with two clones that meet at that point and
 * gives each copied child element to the half that holds its origin. Before the click,
 * CreateCursorLines3D and SetStatusbarText show a blocked cursor and the two lengths the split
 * would give.
 */
using System;
using System.Collections.Generic;
using System.Text;
//Brivelin Usings
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Collections;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyMath.Collections;
using Brivelin.CyCore.UndoRedo;
using Brivelin.PrilaZo;
using Brivelin.CyAEC.Elements;

namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
    /// <summary>
    /// Tool for the Split Wall Command.
    /// </summary>
    public class SplitWallTool : ChooseWallTool
    {
        /// <summary>
        /// Three times the hovered wall's thickness, set in CreateCursorLines3D. For example, a
        /// thickness of 0.24 gives 0.72.
        /// </summary>
        private double cursorLineLength;

        public SplitWallTool(Document doc, BFoil foil, string undoText)
            : base(doc, foil, undoText, ChooseType.Choose)
        {
            exclusivityMode = ExclusiveMode.ClosesPrevious;
            cursor = new SplitWallCursor(this);
        }

        protected override Tool.Result TransferPoint(Vector3 point)
        {
            // Returns Cancel when no wall is chosen or the wall has a fixed intersection, and
            // NoOperation while another undo entry is still open.
            if (CurrentWall == null)
                return Result.Cancel;

            if (document.DocUndoManager.CurrentEntry != null)
                return Result.NoOperation;

            if (CurrentWall.HasFixedIntersection())
                return Result.Cancel;

            // Example: with a center line from (0,0,0) to (10,0,0), a pick projected to (4,0,0)
            // gives halves of length 4 and 6.
            Vector3 splitPoint = CurrentWall.CenterLine.PerpendicularPoint(point);

            // A split point at either end would leave a zero-length wall, so the click is
            // cancelled.
            if (Util.NearZero(CurrentWall.CenterLine.p1.GetDistanceTo(splitPoint)) || Util.NearZero(CurrentWall.CenterLine.p2.GetDistanceTo(splitPoint)))
                return Result.Cancel;

            // Each flag records whether this call switched that feature off, so the finally block
            // turns back on only what was changed here.
            bool viewManEnabled = document.DisableAllViewMans(ViewManEnableToggleFlags.ClearVisibility);
            bool tableClippingLimited = AECManager.DisableClipping();
            try
            {
                // Children are copied before the wall is removed, and the copies are what get
                // attached to the new walls.
                AECElementList children = new AECElementList(CurrentWall.Children.Count);
                foreach (IAECElement element in CurrentWall.Children)
                {
                    children.Add((IAECElement)element.Clone());
                }


                // The silent removal goes into a Construction entry, which is closed before a
                // Sumup entry collects the inserts of both halves and the children.
                document.DocUndoManager.OpenEntry(UndoManager.UndoType.Construction, ResourceHelper.GetString("strSplitWallUndo01"), null, false);

                CurrentWall.TransparentVisualization = false;
                document.Remove(CurrentWall, Document.UndoMode.Silent);

                document.DocUndoManager.CloseEntry();
                document.DocUndoManager.OpenEntry(UndoManager.UndoType.Sumup, ResourceHelper.GetString("strSplitWallUndo02"), null, false);


                // Each half is a clone of the removed wall with one endpoint moved to the split
                // point. Resetting the transformation and moving it to p1 puts each wall's origin
                // at its own start.
                BaseWall newWall1 = (BaseWall)CurrentWall.Clone();
                newWall1.CenterLine.p2.CopyValuesFrom(splitPoint);
                newWall1.Transformation.Reset();
                newWall1.Transformation.MoveTo(newWall1.CenterLine.p1);

                BaseWall newWall2 = (BaseWall)CurrentWall.Clone();
                newWall2.CenterLine.p1.CopyValuesFrom(splitPoint);
                newWall2.Transformation.Reset();
                newWall2.Transformation.MoveTo(newWall2.CenterLine.p1);

                document.Insert(newWall1, foil, Document.UndoMode.Silent);
                document.Insert(newWall2, foil, Document.UndoMode.Silent);

                foreach(IAECElement element in children)
                {
                    AECElement childAsAECElement = element as AECElement;
                    if (childAsAECElement == null)
                        continue;

                    // A child whose origin lies on the first half's center line goes there; every
                    // other child, including one on neither segment, goes to the second half.
                    if(newWall1.CenterLine.OnLineSegment(childAsAECElement.Transformation.Matrix.Origin))
                        newWall1.AddChildElement(childAsAECElement, false);
                    else
                        newWall2.AddChildElement(childAsAECElement, false);

                    document.Insert(childAsAECElement, foil, Document.UndoMode.Silent);
                }

                document.DocUndoManager.CloseEntry();
            }
            finally
            {
                // Errors while restoring clipping are only logged, so the view managers are still
                // re-enabled.
                if (tableClippingLimited)
                {
                    try
                    {
                        AECManager.EnableClipping();
                        AECManager.UpdateClipping(document);
                    }
                    catch (Exception e)
                    {
                        Logging.Log(this, e);
                    }
                }

                if (viewManEnabled)
                    document.EnableAllViewMans(true);
            }

            currentObject = null;
            CurrentWall = null;

            UpdateAllViews(ViewUpdateReason.ContentsChanged);
            return Tool.Result.Successful;
        }

        protected override void CreateCursorLines3D(IViewMapGeo viewMap)
        {
            base.CreateCursorLines3D(viewMap);

            // The cursor shows as blocked on walls with a fixed intersection, matching the cancel
            // in TransferPoint.
            FormCursor = System.Windows.Forms.Cursors.Default;
            if (CurrentWall == null)
            {
                Cursor.Lines3DClear();
                return;
            }

            if (CurrentWall.HasFixedIntersection())
                FormCursor = System.Windows.Forms.Cursors.No;

            cursorLineLength = CurrentWall.Thickness * 3;
        }

        public override void SetStatusbarText()
        {
            if (CurrentWall == null)
            {
                base.SetStatusbarText();
                return;
            }

            // Uses the same projection as TransferPoint and shows both resulting lengths, rounded
            // to two decimals.
            Vector3 splitPoint = CurrentWall.CenterLine.PerpendicularPoint(currentPoint);
            double length1 = CurrentWall.CenterLine.p1.GetDistanceTo(splitPoint);
            double length2 = CurrentWall.CenterLine.p2.GetDistanceTo(splitPoint);
            Application.StatusbarText = string.Format("{0}; x: {1,6:F2}, y: {2,6:F2}, z: {3,6:F2};  {4}1: {5,6:F2}; {6}2: {7,6:F2})",
                                                       ResourceHelper.GetString("strStatusSplitWall"),
                                                       Util.Round(currentPoint.x, 2),
                                                       Util.Round(currentPoint.y, 2),
                                                       Util.Round(currentPoint.z, 2),
                                                       Brivelin.CyCore.ResourceHelper.GetString("strStatusToolLength"), Util.Round(length1, 2),
                                                       Brivelin.CyCore.ResourceHelper.GetString("strStatusToolLength"), Util.Round(length2, 2));
        }

        public double CursorLineLength
        {
            get { return cursorLineLength; }
        }
    }
}
