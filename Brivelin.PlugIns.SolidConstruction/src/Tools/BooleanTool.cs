namespace Brivelin.PlugIns.SolidConstruction.Tools
{
    using System;
    using System.Collections.Generic;
    using CyAEC.Elements;
    using CyCore;
    using CyCore.Cursors;
    using CyCore.Tools;
    using CyCore.UndoRedo;
    using CyMath;
    using CySolid.Csg;
    using Brivelin.PrilaZo;
    using ResourceHelper = Brivelin.PlugIns.SolidConstruction.ResourceHelper;
    using CyVisu.Public;
    using Control = System.Windows.Forms.Control;
    using KeyEventArgs = System.Windows.Forms.KeyEventArgs;
    using ModifierKeys = System.Windows.Forms.Keys;

    /// <summary>
    /// Tool for applying boolean operations on two operands.
    /// </summary>
    public class BooleanTool : ToolChooseObject
    {
        #region Fields

        /// <summary>
        /// The first operand solid construction.
        /// </summary>
        private BaseSolidConstruction firstOp = null;

        /// <summary>
        /// The second operand solid construction.
        /// </summary>
        private List<BaseSolidConstruction> secondOps = null;

        /// <summary>
        /// Boolean Operator to perform on multiple subjects
        /// </summary>
        private BooleanOperation booleanOperation = BooleanOperation.Merge;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the BooleanTool class.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <param name="foil">The foil.</param>
        /// <param name="booleanOperation">The boolean operation to perform.</param>
        /// <param name="subject">An optional operand for the tool</param>
        public BooleanTool(Document doc, BFoil foil, BooleanOperation booleanOperation, BaseSolidConstruction subject)
            : base(doc, foil, BooleanToolName(booleanOperation))
        {
            // In the constructor the operand list starts with room for several operands when
            // merging, since only a merge accepts more than one second operand.
            exclusivityMode = ExclusiveMode.Cursor;
            this.booleanOperation = booleanOperation;
            this.secondOps = new List<BaseSolidConstruction>(booleanOperation == BooleanOperation.Merge ? 8 : 1);

            // Only Merge can offer the quick access toolbar.
            if (booleanOperation == BooleanOperation.Merge)
                flags |= ToolFlags.MayCreateQuickAccessToolbar;

            this.detectionArgs.IncludeTypes.Add(typeof(BaseSolidConstruction));
            this.cursor = new CursorChooseSolid(this);
            this.detectionArgs.IgnoreNode = this.cursor.Cursor3D;

            // A subject given at construction becomes the first operand, so the user only has to
            // pick the second one.
            if (subject != null)
            {
                firstOp = subject;
                UpdateCursorLines3D();
            }
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Finishes in Editing mode
        /// </summary>
        /// <param name="aborted">True if the tool was aborted.</param>
        /// <returns>The result of finishing the tool.</returns>
        public override Result Finish(bool aborted)
        {
            // Tools that are not aborted try to finish; if operands are still missing the tool
            // keeps running instead of closing.
            Result result = base.Finish(aborted);
            if (!aborted)
            {
                if (Finish())
                    return Result.DataTransferred;
                else
                    return Result.Running;
            }
            return result;
        }

        /// <summary>
        /// Transfers a 3D point.
        /// </summary>
        /// <param name="point">The current 3D point.</param>
        /// <returns>A value determining how to proceed with the tool.</returns>
        protected override Result TransferPoint(Vector3 point)
        {
            Result tpResult = base.TransferPoint(point);
            // A picked object that is not yet in use has to be consumed as an operand here.
            if (NeedsOperand || AddsOperand)
            {
                // A chosen solid is reported as InvalidObject by the base class; only that result
                // adds an operand.
                if (tpResult == Result.InvalidObject)
                {
                    BaseSolidConstruction solidCon = this.resultingObject as BaseSolidConstruction;
                    if (solidCon == null)
                        return Result.Running;

                    // The first pick sets the first operand; later picks toggle a solid in or out
                    // of the second operand list, so picking it twice removes it again.
                    if (this.firstOp == null)
                        this.firstOp = solidCon;
                    else if (solidCon == this.firstOp)
                        return Result.Running;
                    else if (secondOps.Contains(solidCon))
                        secondOps.Remove(solidCon);
                    else
                        secondOps.Add(solidCon);
                }
            }

            // While Shift is held during a merge the tool keeps collecting operands even once both
            // are present.
            if (NeedsOperand || AddsOperand)
            {
                UpdateCursorLines3D();
                return Result.Running;
            }
            else
            {
                if (Finish())
                    return Result.DataTransferred;
                else
                    return Result.Running;
            }
        }

        /// <summary>
        /// Sets the statusbar text.
        /// </summary>
        public override void SetStatusbarText()
        {
            // The prompt depends on state: first operand, then either more merge operands or the
            // single second operand.
            if (firstOp == null)
                Application.StatusbarText = String.Format("{0}: {1}", this.undoText, ResourceHelper.GetString("strStatusTextOperandOne"));
            else
                if (booleanOperation == BooleanOperation.Merge)
                    Application.StatusbarText = String.Format("{0}: {1}", this.undoText, ResourceHelper.GetString("strStatusTextAddOperands"));
                else
                    Application.StatusbarText = String.Format("{0}: {1}", this.undoText, ResourceHelper.GetString("strStatusTextOperandTwo"));
        }

        /// <summary>
        /// Called when a key has been pressed.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event's arguments.</param>
        /// <param name="viewMap">The view map.</param>
        /// <returns>The result.</returns>
        public override Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            Result result = base.OnKeyDown(sender, e, viewMap);
            if (result == Result.DataTransferred)
            {
                if (Finish())
                    return Result.DataTransferred;
                else
                    return Result.Running;
            }
            else
                return result;
        }

        /// <summary>
        /// Adds the faces of the second operands to the cursor lines in 2D views.
        /// </summary>
        /// <param name="viewMap">The IViewMapGeo.</param>
        protected override void CreateCursorLines3D(IViewMapGeo viewMap)
        {
            base.CreateCursorLines3D(viewMap);

            ViewMap2D vm2D = viewMap as ViewMap2D;
            if (vm2D == null)
                return;

            ViewMan2D vman2D = viewMap.ViewMan as ViewMan2D;
            if (vman2D == null)
                return;

            foreach (BaseSolidConstruction subject in secondOps)
                cursor.Lines3DAddPolys(subject.FacesPolys);
        }

        /// <summary>
        /// Determines if a operand is still required to execute the boolean operation.
        /// </summary>
        /// <remarks>
        /// Both operands must be present before the boolean operation can be
        /// performed.
        /// </remarks>
        private bool NeedsOperand
        {
            get
            {
                // At least one second operand is required besides the first one.
                return (firstOp == null || secondOps.Count == 0);
            }
        }

        /// <summary>
        /// Returns true when an additional operand is being added to a merge operation
        /// </summary>
        private bool AddsOperand
        {
            get
            {
                // Holding Shift during a merge picks additional operands instead of finishing the
                // operation.
                return booleanOperation == BooleanOperation.Merge && ModifierKeys.Shift == System.Windows.Forms.Control.ModifierKeys;
            }
        }

        /// <summary>
        /// Attempts to finish the selected boolean operation.
        /// </summary>
        /// <returns>True if the boolean was successfully performed.</returns>
        private bool Finish()
        {
            // exit if both operands still have not been selected
            if (NeedsOperand)
                return false;

            // View updates are suspended for the whole operation and restored in finally, but only
            // if this call is the one that disabled them.
            bool enabledViewMans = document.DisableAllViewMans(ViewManEnableToggleFlags.PreserveStatus | ViewManEnableToggleFlags.AllowUpdate);
            try
            {
                // Clearing the current object before the operands are removed from the document.
                this.CurrentObject = null;

                //// choose between union and merge depending on whether the operands' bounds intersect
                if (booleanOperation == BooleanOperation.Merge || booleanOperation == BooleanOperation.Union)
                {
                    try
                    {
                        // Only the first solid of each operand is compared; operands without
                        // solids throw here, get logged, and keep the chosen operation.
                        IBounds bounds = firstOp.Solids[0].GetBounds();
                        bool foundIntersect = false;
                        foreach (BaseSolidConstruction secondOp in secondOps)
                        {
                            IBounds b2 = secondOp.Solids[0].GetBounds();
                            if (bounds.IntersectsBounds(b2))
                            {
                                foundIntersect = true;
                                break;
                            }
                        }

                        // Merge and Union switch into one another: operands whose bounds overlap
                        // are united, and disjoint ones are merged. The change is kept in the
                        // field, so the tool's later operations use it too.
                        if (booleanOperation == BooleanOperation.Merge)
                            if (foundIntersect)
                                booleanOperation = BooleanOperation.Union;
                        if (booleanOperation == BooleanOperation.Union && !foundIntersect)
                            booleanOperation = BooleanOperation.Merge;
                    }
                    catch (Exception e)
                    {
                        Logging.Log(this, e);
                    }
                }

                #region Perform operation
                // The result is constructed before any undo entry is opened, so an exception
                // during construction leaves the document unchanged.
                BaseSolidConstruction newGlassWallConstr = new BaseSolidConstruction(document,
                                                                             firstOp, secondOps,
                                                                             booleanOperation);

                newGlassWallConstr.ConstructSolidGeometry();

                string step = ResourceHelper.GetString("strToolStep");
                string undoText = String.Format("{0} ({1} 1//2)", this.undoText, step);
                // The removal group and the insertion end entry form two undo steps, "1//2" and
                // "2//2", that belong to one user action; they must stay in this order.
                document.DocUndoManager.OpenEntry(UndoManager.UndoType.Group, undoText, null, false);
                document.Remove(firstOp, Document.UndoMode.GroupUndo);
                foreach (BaseSolidConstruction secondOp in secondOps)
                    document.Remove(secondOp, Document.UndoMode.GroupUndo);
                document.DocUndoManager.CloseEntry();

                undoText = String.Format("{0} ({1} 2//2)", this.undoText, step);
                document.DocUndoManager.OpenEntry(UndoManager.UndoType.End, undoText, null, false);
                document.Insert(newGlassWallConstr, foil, Document.UndoMode.GroupUndo);
                document.DocUndoManager.CloseEntry();
                #endregion Perform operation
            }
            finally
            {
                if (enabledViewMans)
                    document.EnableAllViewMans(true);
            }

            return true;
        }

        private void UpdateCursorLines3D()
        {
            // Recomputes the highlight from scratch, which draws the bounds of all current
            // operands.
            Cursor.Cursor3D.Lines3D.Clear();

            CursorChooseSolid chooseCursor = cursor as CursorChooseSolid;
            if (chooseCursor == null || firstOp == null)
                return;

            chooseCursor.AddSolidBounds(firstOp);
            foreach (BaseSolidConstruction subject in secondOps)
                chooseCursor.AddSolidBounds(subject);
        }

        /// <summary>
        /// Returns the name for the Boolean Tool for the given operation
        /// </summary>
        /// <param name="booleanOperation">The boolean operation.</param>
        /// <returns>The tool name.</returns>
        private static string BooleanToolName(BooleanOperation booleanOperation)
        {
            switch (booleanOperation)
            {
                case Brivelin.CySolid.Csg.BooleanOperation.Merge:
                    return ResourceHelper.GetString("strEditObjectsMerge");

                case Brivelin.CySolid.Csg.BooleanOperation.Union:
                    return ResourceHelper.GetString("strEditObjectsUnion");

                case Brivelin.CySolid.Csg.BooleanOperation.Intersection:
                    return ResourceHelper.GetString("strEditObjectsIntersection");

                case Brivelin.CySolid.Csg.BooleanOperation.Difference:
                    return ResourceHelper.GetString("strEditObjectsDifference");

                // An operation without a case gets an empty tool name.
                default:
                    return String.Empty;
            }
        }

        #endregion Methods
    }
}
