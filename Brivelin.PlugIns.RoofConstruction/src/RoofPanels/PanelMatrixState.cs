/*
 * Keeps one BBox3 per cell of a panel grid whose size is fixed when the object is created.
 * SetBounds writes a single cell after checking both indices against the array dimensions.
 */
using System;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;
using Brivelin.CyVisu.Public;

namespace Brivelin.PlugIns.RoofConstruction.RoofPanels
{
	/// <summary>
    /// Type used to hold the bounds of the panels in a matrix
    /// </summary>
	public class PanelMatrixState
    {
        #region Private fields

        private readonly BBox3[,] states;

        #endregion

        #region Properties

        /// <summary>
        /// Get the state for the specified position
        /// </summary>
        internal bool this[int x, int y]
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region Construct/Dispose

        /// <summary>
        /// countX and countY fix the grid size for the object's lifetime. Cells hold the BBox3
        /// default until SetBounds fills them.
        /// </summary>
        public PanelMatrixState(int countX, int countY)
        {
            states = new BBox3[countX, countY];
        }

        #endregion

        #region Update methods

        /// <summary>
        /// Apply the bounds
        /// </summary>
        internal void SetBounds(int x, int y, BBox3 bounds)
        {
            // Indices outside the grid are silently ignored, so the caller gets no signal that the
            // cell was not stored.
            if (x < 0 || x >= states.GetLength(0))
            {
                return;
            }

            if (y < 0 || y >= states.GetLength(1))
            {
                return;
            }

            // Any Tag carried by the incoming box is dropped, so boxes stored through this method
            // hold no Tag.
            bounds.Tag = null;

            states[x, y] = bounds;
        }
        #endregion

        internal void Translate(Vector3 translation, Poly3List poly)
        {
            int col = states.GetLength(0);
            int row = states.GetLength(1);


            for (int c = 0; c < col; ++c)
            {
                for (int r = 0; r < row; ++r)
                {
                    
                }
            }
            return;
        }
    }
}
