/*
 * Lets the user pick an existing wall with one click and mirrors it through document.MirrorObject,
 * using the midpoint of its center line and its direction. Wall picking and the CurrentWall state
 * come from the ChooseWallTool base. CreateCursorLines3D marks the picked wall with a line along
 * its center line, plus a cross line near the end point that spans the wall's two side edges.
 */
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyAEC.Elements.Wall;

namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
    /// <summary>
    /// Tool class for changing direction of an existing wall with one point.
    /// </summary>
    public class DirectionWallTool : ChooseWallTool
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="doc">Document.</param>
        /// <param name="foil">Foil.</param>
        /// <param name="undoText">Undo text.</param>
        public DirectionWallTool( Document doc, BFoil foil, string undoText )
            : base( doc, foil, undoText, ChooseWallTool.ChooseType.All )
        {
            // The base constructor's exclusivity is overridden so this tool runs in non-exclusive
            // mode.
            exclusivityMode = Tool.ExclusiveMode.None;
        }

        /// <summary>
        /// Perfoms action for the one point tool.
        /// </summary>
        /// <param name="point">Point for which the action takes place.</param>
        /// <returns>The result of the tool.</returns>
        protected override Tool.Result TransferPoint( Vector3 point )
        {
            if ( CurrentWall == null )
            {
                return Tool.Result.OK;
            }
            // While an undo entry is already open, the click returns Cancel and the wall is left
            // untouched.
            if ( document.DocUndoManager.CurrentEntry != null )
            {
                return Tool.Result.Cancel;
            }

            bool disabledViewMans = document.DisableAllViewMans( ViewManEnableToggleFlags.UIView );
            try
            {
                // Transparent visualization is switched off on the wall before it is mirrored.
                CurrentWall.TransparentVisualization = false;
                document.MirrorObject( CurrentWall, CurrentWall.CenterLine.p1.MidPoint( CurrentWall.CenterLine.p2 ), CurrentWall.Direction, true );
            }
            finally
            {
                if ( disabledViewMans )
                {
                    document.EnableAllViewMans( true );
                }
                // All views are updated in the finally block, so they refresh even when mirroring
                // throws.
                UpdateAllViews( ViewUpdateReason.TransferPoint );
            }

            return Tool.Result.OK;
        }

        /// <summary>
        /// Creates the cursor lines.
        /// </summary>
        /// <param name="viewMap">The mapping of a cursor position that this cursor is associated with.</param>
        protected override void CreateCursorLines3D( IViewMapGeo viewMap )
        {
            base.CreateCursorLines3D( viewMap );
            if ( CurrentWall == null )
            {
                Cursor.Lines3DClear();
                return;
            }
            Vector3 startPoint = new Vector3( CurrentWall.CenterLine.p1 );
            Vector3 endPoint = new Vector3( CurrentWall.CenterLine.p2 );
            double distance = startPoint.GetDistanceTo( endPoint );
            // A center line shorter than 1.0 is extended by 0.5 beyond each end; a longer one is
            // shortened by 0.5 at each end, e.g. length 4 gives a 3 long line and length 0.6 gives
            // 1.6.
            if ( distance < 1.0 )
            {
                startPoint = startPoint + 0.5 * ( CurrentWall.Direction.Inverted() );
                endPoint = endPoint + 0.5 * ( CurrentWall.Direction );
            }
            else
            {
                startPoint = startPoint + 0.5 * ( CurrentWall.Direction );
                endPoint = endPoint + 0.5 * ( CurrentWall.Direction.Inverted() );
            }
            Line3 line = new Line3( startPoint, endPoint );
            Cursor.Lines3DAddLine( line );

            // The measure point lies 0.2 back from the drawn end along the wall; its perpendicular
            // feet on the top-view side edges 0→1 and 3→2 (flattened to z 0) give the two ends of
            // the cross line.
            Vector3 measurePoint = new Vector3( endPoint );
            measurePoint = measurePoint + 0.2 * ( CurrentWall.Direction.Inverted() );
            Line3 wallLeftSide = new Line3( CurrentWall.TopViewEdges[0].x, CurrentWall.TopViewEdges[0].y, 0,
                CurrentWall.TopViewEdges[1].x, CurrentWall.TopViewEdges[1].y, 0 );
            Line3 wallRightSide = new Line3( CurrentWall.TopViewEdges[3].x, CurrentWall.TopViewEdges[3].y, 0,
                CurrentWall.TopViewEdges[2].x, CurrentWall.TopViewEdges[2].y, 0 );
            Vector3 oppositePointLeftSide = wallLeftSide.PerpendicularPoint( measurePoint );
            Vector3 oppositePointRightSide = wallRightSide.PerpendicularPoint( measurePoint );
            // Three lines are drawn: from the end point to each foot, and one between the two feet
            // across the wall.
            Cursor.Lines3DAddLine( new Line3( endPoint, oppositePointLeftSide ) );
            Cursor.Lines3DAddLine( new Line3( endPoint, oppositePointRightSide ) );
            Cursor.Lines3DAddLine( new Line3( oppositePointLeftSide, oppositePointRightSide ) );
        }
    }
}
