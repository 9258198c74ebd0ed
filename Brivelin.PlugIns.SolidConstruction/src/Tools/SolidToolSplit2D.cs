namespace Brivelin.PlugIns.SolidConstruction.Tools
{
    using System;
    using CyAEC.Elements;
    using CyCore;
    using CyCore.Cursors;
    using CyCore.Tools;
    using CyMath;
    using Brivelin.PrilaZo;
    using ResourceHelper = Brivelin.PlugIns.SolidConstruction.ResourceHelper;

    /// <summary>
    /// Performs a split operation on a 2D solid construction.
    /// </summary>
    /// <remarks>
    /// Only one solid can be split at a time.
    /// </remarks>
    public class SolidToolSplit2D : ToolPolygon
    {
        #region Fields

        private BaseSolidConstruction toSplit = null;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the SolidToolSplit2D class.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <param name="foil">The foil.</param>
        /// <param name="subject">The solid construction to split.</param>
        public SolidToolSplit2D(Document doc, BFoil foil, BaseSolidConstruction subject)
            : base(doc,
                   foil,
                   ResourceHelper.GetString("strEditObjectsSplit"),
                   null,
                   ExclusiveMode.Cursor,
                   PolyType.Triangle)
        {
            // The line is drawn freely, but only in the view where drawing started.
            this.restrictToWorkingPlane = false;
            this.restrictToStartViewMap = true;
            this.toSplit = subject;
            this.CreateDefaultCursor(true);
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Sets the statusbar text.
        /// </summary>
        public override void SetStatusbarText()
        {
            Application.StatusbarText = String.Format("{0}: {1}", this.undoText, ResourceHelper.GetString("strStatusTextSplit2D"));
        }

        /// <summary>
        /// Transfers a 3D point.
        /// </summary>
        /// <param name="point">The current 3D point.</param>
        /// <returns>A value determining how to proceed with the tool.</returns>
        protected override Result TransferPoint(Vector3 point)
        {
            base.TransferPoint(point);
            // After the first click a second point is added one unit along the view normal (Z if
            // the view is not 2D), so the next click completes a triangle whose plane contains the
            // drawn line and stands perpendicular to the view.
            if (this.Poly.PointCount == 1)
            {
                Vector3 normal = Vector3.unitZ;
                ViewMap2D vm = this.currentViewMap as ViewMap2D;
                if (vm != null)
                    normal = vm.ViewMan2D.ViewPlane.Normal;

                // Without this point, two clicks would give a degenerate polygon with no plane.
                this.Poly.Points.Add(this.Poly.Points[0] + normal);
            }
            // The third point comes from the user's second click and completes the triangle; its
            // plane defines the split.
            if (this.Poly.PointCount == 3)
            {
                SolidToolSplit3D.SplitSolidInPlace(this.toSplit, this.Poly.GetPolygonPlane(), this.undoText);
                return Result.DataTransferred;
            }
            return Result.Running;
        }

        public override void OnDataReceived(Result result)
        {
            // An object chosen by the user replaces the subject; a non-solid becomes null, and
            // TransferObject then reports the choice as missing.
            this.toSplit = this.resultingObject as BaseSolidConstruction;
            base.OnDataReceived(result);
        }

        public override Result TransferObject()
        {
            return this.toSplit == null ? Result.ChooseMissing : base.TransferObject();
        }

        #endregion Methods
    }
}
