/*
 * Collects three or four picked points on a construction view and turns them into a parameter
 * object bound to raster nodes. The constructor chooses the parameter subtype from the point count
 * and frame flag, then installs a grid constraint and a foil-style standard cursor. Each pick runs
 * through TransferPoint, which skips repeated points, swaps cursor and constraints as picks
 * accumulate, snaps a frame parameter's second point onto the frame contour, and on the last pick
 * calls CreateNewParameter and resets itself for the next parameter. CreateNewParameter resolves
 * the picks to raster nodes, validates them with CheckParameter, fills the shared mParameterProps
 * and inserts the object, while SetStatusbarText, Finish and OnKeyDown keep prompt, cursor and
 * constraint in step with Count.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;
using Brivelin.PlugIns.OpeningConstruction.Objects;


namespace Brivelin.PlugIns.OpeningConstruction.Tools
{
    /// <summary>
    /// This class represents the tool to create a new parameter.
    /// </summary>
    public class ParameterTool : ToolNPoints
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterTool"/> class.
        /// </summary>
        /// <param name="doc">active Document reference.</param>
        /// <param name="viewFoil">construction for parameter.</param>
        /// <param name="numberOfPoints"> the number of points.</param>
        /// <param name="frame">the frame flag.</param>
        /// <remarks>Three or four points have to be selected</remarks>
        public ParameterTool(Document doc, BViewConstruction viewFoil, int numberOfPoints, bool frame)
            : base(doc, viewFoil, ResourceHelper.GetString("strParameterObject"), null, ExclusiveMode.Terminator,
                numberOfPoints)
        {
            // The null check runs only after the base constructor has already been handed
            // viewFoil, but before any subtype or constraint is set up.
            if (viewFoil == null)
            {
                throw new BaseArgumentNullException("viewFoil");
            }

            // Three points give subtype 2 when the frame flag is set and 0 otherwise, and four
            // points give subtype 1; any other count throws, so NumberOfPoints is always 3 or 4
            // once construction succeeds.
            if (numberOfPoints == 3)
            {
                mParameterProps = new ParameterProperties(viewFoil.Construction, frame ? 2 : 0);
            }
            else if (numberOfPoints == 4)
            {
                mParameterProps = new ParameterProperties(viewFoil.Construction, 1);
            }
            else
            {
                throw new BaseNotSupportedException("The 'ParameterTool' only works for with 3 or 4 points.");
            }

            // The constraint is kept in a field because TransferPoint and OnKeyDown push it again
            // after the stack has been cleared for the free placement pick.
            mStandardConstraint = new ConstructionRasterToolConstraint(viewFoil);
            ToolConstraintStack.Push(mStandardConstraint);

            // A CursorStandard already set by the base class is reused with its type switched to
            // Foil; otherwise a new one is created. It is stored so the tool can restore it after
            // the placement and frame-pick cursors.
            mStandardCursor = cursor as CursorStandard;
            if (mStandardCursor != null)
            {
                mStandardCursor.TypeOfCursor = CursorStandard.CursorType.Foil;
            }
            else
            {
                mStandardCursor = new CursorStandard(this, CursorStandard.CursorType.Foil);
            }

            cursor = mStandardCursor;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a <see cref="BasePropertiesCollList"/> containing 
        /// all <see cref="BaseProperties"/> for this tool
        /// to show in the Properties-window.
        /// </summary>
        public override BasePropertiesCollList Properties
        {
            get
            {
                // A new list is built on every read, holding only the shared mParameterProps, so
                // edits made in the Properties window change the values the next parameter is
                // created from.
                BasePropertiesCollList properties = new BasePropertiesCollList();
                properties.Add(mParameterProps);
                return properties;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Ends the tool.
        /// </summary>
        /// <param name="aborted">Flag indicating if the tool has been aborted.</param>
        /// <returns>The result.</returns>
        public override Result Finish(bool aborted)
        {
            Result result = base.Finish(aborted);

            // Count 0 means no pick is pending after the base finish, so any placement or
            // frame-pick cursor is replaced by the standard one.
            if (Count == 0)
            {
                cursor = mStandardCursor;
            }

            return result;
        }

        /// <summary>
        /// Transfers the points to the created object.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns>
        /// A value of the <see cref="T:Brivelin.CyCore.Tools.Tool.Result"/> enum.
        /// </returns>
        protected override Result TransferPoint(Vector3 point)
        {
            // A pick near-equal to the last stored point returns GoOn without reaching the base,
            // so a double click adds no zero-length step; the Count check keeps the index valid on
            // an empty list.
            if (Points.Count > 0 && point.NearEqual(Points[Points.Count - 1]))
            {
                return Result.GoOn;
            }

            Result retult = base.TransferPoint(point);

            // After a finished pick the parameter is created and the points, Count and grid
            // constraint are reset, so the tool stays active and the next pick starts a new
            // parameter.
            if (retult == Result.Finished)
            {
                CreateNewParameter();
                Points.Clear();
                Count = 0;
                ToolConstraintStack.Push(mStandardConstraint);
                cursor = mStandardCursor;
            }
            else
            {
                // One pick before the last, e.g. after the second of three or the third of four
                // points, constraints are dropped and the placement cursor shown so the final
                // point is not held to the grid; a frame parameter after its first pick gets the
                // frame-pick cursor instead.
                if (Points.Count == NumberOfPoints - 1)
                {
                    ToolConstraintStack.Clear();
                    cursor = new CursorPlaceParameter(this);
                }
                else if (mParameterProps.BaseObjectSubType == (int)ParameterValue.ParameterDesription.Frame && Count == 1)
                {
                    ToolConstraintStack.Clear();
                    cursor = new CursorPickFrame(this);
                }
            }

            // For a frame parameter with two picks the second point is moved onto the nearest
            // point of the construction frame's contour; only x and y change. After a finished
            // pick Count is already 0, so this step is skipped then.
            if (mParameterProps.BaseObjectSubType == (int)ParameterValue.ParameterDesription.Frame && Count == 2)
            {
                BViewConstruction vc = startViewMap.ViewFoil as BViewConstruction;
                if (vc != null)
                {
                    Vector2 pos = new Vector2(Points[1]);
                    Vector2 endpos = vc.Construction.Frame.Shape.Contour.Points.GetNearestPoint(pos);

                    Points[1].x = endpos.x;
                    Points[1].y = endpos.y;
                }
            }

            // GoOn is returned even when the base call reports Finished, so the tool is never
            // ended by the last pick.
            return Result.GoOn;
        }

        /// <summary>
        /// Shows the statusbar text depending on the current tool state.
        /// </summary>
        public override void SetStatusbarText()
        {
            string sub;
            // Each subtype shows its name plus a prompt chosen by Count; every Count past the axis
            // picks shows the placement prompt, and an unknown subtype falls back to the base
            // text.
            switch (mParameterProps.BaseObjectSubType)
            {
                // Raster: Count 0 asks for the fixed axis, 1 for the variable axis, 2 or more for
                // placement.
                case (int)ParameterValue.ParameterDesription.Raster:
                    if (Count == 0)
                    {
                        sub = ResourceHelper.GetString("strStatusFixAxis");
                    }
                    else if (Count == 1)
                    {
                        sub = ResourceHelper.GetString("strStatusVarAxis");
                    }
                    else
                    {
                        sub = ResourceHelper.GetString("strStatusPlaceParameter");
                    }

                    CyCore.Application.StatusbarText = String.Format("{0}: {1}", ResourceHelper.GetString("strParameterRaster"), sub);

                    break;

                // Centered needs three axis picks: center, first and second variable axis, with
                // placement from Count 3 on.
                case (int)ParameterValue.ParameterDesription.Centered:
                    if (Count == 0)
                    {
                        sub = ResourceHelper.GetString("strStatusCenterAxis");
                    }
                    else if (Count == 1)
                    {
                        sub = ResourceHelper.GetString("strStatus1stVarAxis");
                    }
                    else if (Count == 2)
                    {
                        sub = ResourceHelper.GetString("strStatus2ndVarAxis");
                    }
                    else
                    {
                        sub = ResourceHelper.GetString("strStatusPlaceParameter");
                    }

                    CyCore.Application.StatusbarText = String.Format("{0}: {1}", ResourceHelper.GetString("strParameterCentered"), sub);
                    
                    break;

                // Frame: the fixed axis first, then the frame pick, then placement.
                case (int)ParameterValue.ParameterDesription.Frame:
                    if (Count == 0)
                    {
                        sub = ResourceHelper.GetString("strStatusFixAxis");
                    }
                    else if (Count == 1)
                    {
                        sub = ResourceHelper.GetString("strStatusPickFrame");
                    }
                    else
                    {
                        sub = ResourceHelper.GetString("strStatusPlaceParameter");
                    }

                    CyCore.Application.StatusbarText = String.Format("{0}: {1}", ResourceHelper.GetString("strParameterFrame"), sub);

                    break;

                default:
                    base.SetStatusbarText();
                    return;
            }
        }

        /// <summary>
        /// Called when a key is pressed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        /// <param name="viewMap">The current view map.</param>
        /// <returns>The result.</returns>
        public override Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            Result result = base.OnKeyDown(sender, e, viewMap);

            // A key such as the one that removes the last point can bring Count back to 0, and
            // then the grid constraint and the standard cursor are restored.
            if (Count == 0)
            {
                // Clearing before the push leaves exactly one copy of the grid constraint on the
                // stack instead of stacking it on leftovers.
                ToolConstraintStack.Clear();
                ToolConstraintStack.Push(mStandardConstraint);
                cursor = mStandardCursor;
            }

            return result;
        }

        /// <summary>
        /// Creates a new parameter.
        /// </summary>
        private void CreateNewParameter()
        {
            // Creation quietly does nothing unless the view manager is a 2D one preferring
            // view-specific display, the foil is a construction view holding a RasterObject, and
            // all points have been picked.
            ViewMan2D viewMan = currentViewMap.ViewMan as ViewMan2D;            
            if (viewMan == null || viewMan.PrefersViewSpecific == false)
            {
                return;
            }

            BViewConstruction theView = foil as BViewConstruction;
            if (theView == null)
            {
                return;
            }

            RasterObject theRaster = null;
            // Only the first RasterObject in the view's object list is used; any later ones are
            // ignored.
            foreach (IBaseObject io in theView.BaseObjectList)
            {
                theRaster = io as RasterObject;
                if (theRaster != null)
                {
                    break;
                }
            }

            if (theRaster == null)
            {
                return;
            }

            if (Points.Count < NumberOfPoints)
            {
                return;
            }

            RasterNode node0 = theRaster.RasterReference.GetRasterNode(new Vector2(Points[0]));
            RasterNode node1 = theRaster.RasterReference.GetRasterNode(new Vector2(Points[1]));
            
            // Every subtype needs node0; a frame parameter may leave node1 null, since its second
            // point was snapped to the frame contour and need not lie on a node.
            if (node0 == null || (mParameterProps.BaseObjectSubType != (int)ParameterValue.ParameterDesription.Frame && node1 == null))
            {
                return;
            }

            RasterNode node2 = null;
            // A third node is looked up only for the centered subtype; its fourth point is the
            // placement and is not mapped to a node.
            if (mParameterProps.BaseObjectSubType == (int)ParameterValue.ParameterDesription.Centered && Points.Count >= 3)
            {
                node2 = theRaster.RasterReference.GetRasterNode(new Vector2(Points[2]));
            }

            if (!CheckParameter(node0, node1, node2))
            {
                return;
            }

            // The node values are copied into the parameter's own nodes; Node1 only when a node
            // was found, Node2 only when both the lookup and the parameter's slot exist.
            mParameterProps.Parameter.Node0.CopyValuesFrom(node0);

            if (node1 != null)
            {
                mParameterProps.Parameter.Node1.CopyValuesFrom(node1);
            }

            if (node2 != null && mParameterProps.Parameter.Node2 != null)
            {
                mParameterProps.Parameter.Node2.CopyValuesFrom(node2);
            }

            // The axis runs from the first to the second point, and Distance is minus what
            // GetDistanceTo reports for the last (placement) point; for an axis (0,0)-(10,0)
            // Length is 10, and a reported distance of 3 for placement (5,3) gives Distance -3.
            Line2 line = new Line2(Points[0].x, Points[0].y, Points[1].x, Points[1].y);
            mParameterProps.Parameter.Distance = -1.0 * line.GetDistanceTo(new Vector2(Points[NumberOfPoints - 1]));
            mParameterProps.Parameter.Length = line.Length;

            // A frame parameter also keeps the snapped second point as FramePos and the raster's
            // width and height as RefSize.
            ParameterFrame frameParam = mParameterProps.Parameter as ParameterFrame;
            if (frameParam != null)
            {
                frameParam.FramePos.x = Points[1].x;
                frameParam.FramePos.y = Points[1].y;
                frameParam.RefSize.x = theRaster.Raster.Width;
                frameParam.RefSize.y = theRaster.Raster.Height;
            }

            // The zero-length check comes after the shared properties were already filled, so on
            // this error they keep the new values but no object is inserted.
            if (Util.NearZero(mParameterProps.Parameter.Length))
            {
                MessageBox.Show(ResourceHelper.GetString("msgParameterZeroLength"),
                    ResourceHelper.GetString("msgCaptionError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            ParameterObject newParam = new ParameterObject(document, mParameterProps);

            // All view managers except foils are disabled during the insert; the finally block
            // re-enables them only when the disable call returned true, even if the insert throws.
            bool wasEnabled = document.DisableAllViewMans(ViewManEnableToggleFlags.AllButFoils);
            try
            {
                document.InsertExclusively(newParam, currentViewMap, undoText);
            }
            finally
            {
                if (wasEnabled)
                {
                    document.EnableAllViewMans(true);
                }
            }
        }

        /// <summary>
        /// Checks if the selection for the current parameter is valid.
        /// </summary>
        /// <param name="node0">The first <see cref="RasterNode"/>.</param>
        /// <param name="node1">The second <see cref="RasterNode"/>.</param>
        /// <param name="node2">The third <see cref="RasterNode"/>.</param>
        /// <returns>True if the selection is valid.</returns>
        private bool CheckParameter(RasterNode node0, RasterNode node1, RasterNode node2)
        {
            bool check;
            // Null nodes fail without a message; equal or misaligned picks show an error box and
            // fail. Any subtype outside the three known ones is rejected.
            switch (mParameterProps.BaseObjectSubType)
            {
                case (int)ParameterValue.ParameterDesription.Raster:
                    if (node0 == null || node1 == null)
                    {
                        return false;
                    }

                    // Raster needs two distinct nodes sharing NodeX or NodeY: nodes at (2,5) and
                    // (2,9) pass, (2,5) and (3,6) are diagonal and fail.
                    if (node0 == node1)
                    {
                        MessageBox.Show(ResourceHelper.GetString("msgParameterEqualNodes"),
                            ResourceHelper.GetString("msgCaptionError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;                        
                    }

                    check = node0.NodeX == node1.NodeX || node0.NodeY == node1.NodeY;
                    if (!check)
                    {
                        MessageBox.Show(ResourceHelper.GetString("msgParameterDiagonal"),
                            ResourceHelper.GetString("msgCaptionError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;                        
                    }
                    break;

                case (int)ParameterValue.ParameterDesription.Centered:
                    if (node0 == null || node1 == null || node2 == null)
                    {
                        return false;
                    }

                    // Centered needs three pairwise distinct nodes that all share NodeX or all
                    // share NodeY; two matching nodes with a third off the line fail as diagonal.
                    if (node0 == node1 || node0 == node2 || node1 == node2)
                    {
                        MessageBox.Show(ResourceHelper.GetString("msgParameterEqualNodes"),
                            ResourceHelper.GetString("msgCaptionError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    check = node0.NodeX == node1.NodeX && node0.NodeX == node2.NodeX
                        || node0.NodeY == node1.NodeY && node0.NodeY == node2.NodeY;
                    if (!check)
                    {
                        MessageBox.Show(ResourceHelper.GetString("msgParameterDiagonal"),
                            ResourceHelper.GetString("msgCaptionError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    break;

                case (int)ParameterValue.ParameterDesription.Frame:
                    // Frame checks the raw points, not nodes, since node1 may be missing: they
                    // must differ and match in x or in y within the near-equal tolerance.
                    if (Points[0].NearEqual(Points[1]))
                    {
                        MessageBox.Show(ResourceHelper.GetString("msgParameterEqualNodes"),
                            ResourceHelper.GetString("msgCaptionError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    check = Util.NearEqual(Points[0].x, Points[1].x) || Util.NearEqual(Points[0].y, Points[1].y);
                    if (!check)
                    {
                        MessageBox.Show(ResourceHelper.GetString("msgParameterDiagonal"),
                            ResourceHelper.GetString("msgCaptionError"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    break;

                default:
                    return false;
            }

            return true;
        }

        #endregion

        #region Member

        /// <summary>
        /// The standard cursor
        /// </summary>
        private readonly CursorStandard mStandardCursor;

        /// <summary>
        /// The constraints and lock modes of this tool.
        /// </summary>
        private readonly ConstructionRasterToolConstraint mStandardConstraint;

        /// <summary>
        /// the parameter properties
        /// </summary>
        private readonly ParameterProperties mParameterProps;
        #endregion
    }
}
