namespace Brivelin.PlugIns.SolidConstruction.Tools
{
    using CyAEC.Elements;
    using CyCore;
    using CyCore.Cursors;
    using CyCore.Tools;
    using CyMath;
    using Brivelin.PrilaZo;
    using CyVisu;
    using CyVisu.Public;

    /// <summary>
    /// A cursor for choosing solids.
    /// </summary>
    public class CursorChooseSolid : CursorChooseObject
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the CursorChooseSolid class.
        /// </summary>
        /// <param name="tool">The tool.</param>
        public CursorChooseSolid(Tool tool)
            : base(tool)
        {
            if (tool == null)
                throw new BaseArgumentNullException("tool");
            // The cursor draws solids and creates its default 3D cursor, whose node BooleanTool
            // excludes from picking.
            this.drawFlags = CursorDrawingFlags.Solid;
            this.CreateDefaultCursor3D();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Draws the bounds of the given solid construction.
        /// </summary>
        /// <param name="solid">The solid construction.</param>
        public void AddSolidBounds(BaseSolidConstruction solid)
        {
            if (solid == null)
                return;

            // Solids without a visualization node are skipped and leave no bounds drawn.
            ISceneNode solidNode = solid.GetVisualizationObject();
            if (solidNode != null)
                this.DrawBounds3D(solidNode.WorldBounds, null);
        }

        /// <summary>
        /// Draws the cursor in 3D.
        /// </summary>
        /// <param name="viewMap">The ViewMap.</param>
        /// <param name="point">The current 3D point.</param>
        public override void Draw3D(IViewMapGeo viewMap, Vector3 point)
        {
            if (this.visuObject == null)
                return;

            // draw each time in 3D view layer
            ViewMap3D viewMap3D = viewMap as ViewMap3D;
            if (viewMap3D != null)
                viewMap3D.AddVisuObject(this.visuObject);
        }

        #endregion Methods
    }
}
