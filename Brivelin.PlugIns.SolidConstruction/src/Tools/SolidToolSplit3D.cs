/*
 * Splits one solid construction with a plane that the user chooses, replacing it with a new
 * construction built from the original and that plane. The subject either comes from the
 * constructor or is set in OnDataReceived, and TransferObject reports ChooseMissing until one
 * exists. SplitSolidInPlace does the replacement; it is static so that SolidToolSplit2D can call
 * it with a plane built from its own polygon.
 */
namespace Brivelin.PlugIns.SolidConstruction.Tools
{
    using System;
    using CyAEC.Elements;
    using CyCore;
    using CyCore.Tools;
    using CyCore.UndoRedo;
    using CyMath;
    using Brivelin.PrilaZo;
    using ResourceHelper = Brivelin.PlugIns.SolidConstruction.ResourceHelper;

    /// <summary>
    /// Performs a split operation on a 3D solid construction.
    /// </summary>
    /// <remarks>
    /// Only one solid can be split at a time.
    /// </remarks>
    public class SolidToolSplit3D : ToolChoosePlane
    {
        #region Fields

        /// <summary>
        /// Null until a subject is given or chosen. While it is null, points do not trigger a
        /// split.
        /// </summary>
        private BaseSolidConstruction toSplit = null;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the SolidToolSplit3D class.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <param name="foil">The foil.</param>
        /// <param name="subject">The solid construction to split.</param>
        public SolidToolSplit3D(Document doc, BFoil foil, BaseSolidConstruction subject)
            : base(doc, foil, ResourceHelper.GetString("strEditObjectsSplit"))
        {
            // The constructor copies the subject into toSplit; the field stays null if the subject
            // is null.
            this.exclusivityMode = ExclusiveMode.Cursor;
            this.restrictToWorkingPlane = false;
            this.restrictToStartViewMap = true;
            this.toSplit = subject;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Sets the statusbar text.
        /// </summary>
        public override void SetStatusbarText()
        {
            Application.StatusbarText = String.Format("{0}: {1}", this.undoText, ResourceHelper.GetString("strStatusTextSplit3D"));
        }

        /// <summary>
        /// Transfers a 3D point.
        /// </summary>
        /// <param name="point">The current 3D point.</param>
        /// <returns>A value determining how to proceed with the tool.</returns>
        protected override Result TransferPoint(Vector3 point)
        {
            Result result = base.TransferPoint(point);
            // The split runs only when the base reports InvalidObject while both a plane and a
            // subject are present; every other outcome keeps the tool running.
            if (result == Result.InvalidObject && this.ChosenPlane != null && this.toSplit != null)
            {
                // do the split here
                SplitSolidInPlace(this.toSplit, this.ChosenPlane, this.undoText);

                return Result.DataTransferred;
            }
            return Result.Running;
        }

        public override void OnDataReceived(Result result)
        {
            // A chosen object that is not a BaseSolidConstruction sets the field to null.
            this.toSplit = this.resultingObject as BaseSolidConstruction;
            base.OnDataReceived(result);
        }

        public override Result TransferObject()
        {
            return this.toSplit == null ? Result.ChooseMissing : base.TransferObject();
        }

        /// <summary>
        /// Builds the split construction first and only then changes the document, under two undo
        /// entries: a group entry that removes the original, then an end entry that inserts the
        /// result. If the wall, its document or its foil is null, nothing happens.
        /// </summary>
        internal static void SplitSolidInPlace(BaseSolidConstruction wall, Plane delimPlane, string undoText)
        {
            if (wall == null)
                return;

            Document doc = wall.Document;
            BFoil foil = wall.Foil;
            if (doc == null || foil == null)
                return;

            // The view managers are re-enabled in the finally block only if this call disabled
            // them.
            bool enabledViewMans = doc.DisableAllViewMans(ViewManEnableToggleFlags.PreserveStatus | ViewManEnableToggleFlags.AllowUpdate);
            try
            {
                // The geometry is built before the original is removed.
                BaseSolidConstruction wall1 = new BaseSolidConstruction(doc, wall, delimPlane);
                wall1.ConstructSolidGeometry();

                string step = ResourceHelper.GetString("strToolStep");
                string undoTextWithStep = String.Format("{0} ({1} 1//2)", undoText, step);
                doc.DocUndoManager.OpenEntry(UndoManager.UndoType.Group, undoTextWithStep, null, false);
                doc.Remove(wall, Document.UndoMode.GroupUndo);
                doc.DocUndoManager.CloseEntry();

                undoTextWithStep = String.Format("{0} ({1} 2//2)", undoText, step);
                doc.DocUndoManager.OpenEntry(UndoManager.UndoType.End, undoTextWithStep, null, false);
                doc.Insert(wall1, foil, Document.UndoMode.GroupUndo);
                doc.DocUndoManager.CloseEntry();
            }
            finally
            {
                if (enabledViewMans)
                    doc.EnableAllViewMans(true);
            }
        }
        #endregion Methods
    }
}
