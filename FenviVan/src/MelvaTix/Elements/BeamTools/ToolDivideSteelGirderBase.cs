/*
 * Drives a click-by-click tool that picks a reference plane, a snapped edge and then two or three
 * points, and from them lays out and inserts steel girders across that area. TransferPoint raises
 * clickStep on each click. It also stores the edge and the points P1 to P3 and switches the 3D
 * cursor's snapping flags for the next pick. SetStatusbarText shows the prompt that matches the
 * current step. When roof surfaces are present the area is complete after two points; otherwise a
 * third point is taken. InsertSteels builds a beam area in global coordinates, lets the user
 * confirm it in a dialog and inserts it together with its beams as one tree.
 */
using System;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;
using Brivelin.CySolid;
using FenviVan.MelvaTix.Elements.Beams;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Collections;
using Brivelin.PrilaZo;
using System.Windows.Forms;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.Tools;
using Brivelin.CyMath.Geo3D;
using System.Diagnostics;

namespace FenviVan.MelvaTix.Elements.BeamTools
{
    public class ToolDivideSteelGirderBase : ToolDivideBase
    {

        public ToolDivideSteelGirderBase(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, ExclusiveMode exclusiveMode)
            : base(doc, foil, undoText, cursor, exclusiveMode)
        {
        }

        #region Statusbar

        public override void SetStatusbarText()
        {
            // The base text is set first, so any step outside 0 to 4 keeps it; each listed step
            // replaces it with the prompt for the pick it is waiting for.
            base.SetStatusbarText();
            if (clickStep == 0)
            {
                Brivelin.CyCore.Application.StatusbarText = ResourceHelper.GetString("strEnterPlane");
            }
            else if (clickStep == 1)
            {
                Brivelin.CyCore.Application.StatusbarText = ResourceHelper.GetString("strBeamEnterEdge");
            }
            else if (clickStep == 2)
            {
                Brivelin.CyCore.Application.StatusbarText = ResourceHelper.GetString("strBeamAreaPoint1");
            }
            else if (clickStep == 3)
            {
                Brivelin.CyCore.Application.StatusbarText = ResourceHelper.GetString("strBeamAreaPoint2");
            }
            else if (clickStep == 4)
            {
                Brivelin.CyCore.Application.StatusbarText = ResourceHelper.GetString("strBeamAreaPoint3");
            }
        }

        #endregion Statusbar


        #region Events
        #endregion Events


        #region Public Methods

        protected bool InsertSteels()
        {
            // Combines the tool's local matrix with the reference plane matrix for the area's
            // placement; the area is built from the cloned divide properties, not the live ones.
            Matrix34 mGlobalmat = mLocalMat * referencePlaneMatrix;

            BaseBeamArea mBArea = new BaseBeamArea(base.Document, mClonedDivideProps, mGlobalmat);
            mBArea.multiTool3D = this;

            // Nothing is attached or inserted unless the dialog returns OK, and the method returns
            // false in both cases.
            if (mBArea.ShowDialog() == DialogResult.OK)
            {
                AECElement aecChild = this.mAecParent;
                if (aecChild != null)
                {
                    // With a roof surface list set and a BaseRoofCrease ancestor, the area goes
                    // under that crease instead of the parent element, and clearing aecChild skips
                    // the second attach. If mAecParent is null, the area gets no parent here.
                    if (this.mCyRoofSurfaceList != null && aecChild.FindParent(typeof(BaseRoofCrease)) is BaseRoofCrease crease)
                    {
                        crease.AddChildElement(mBArea, false);
                        aecChild = null;
                    }
                    if (aecChild != null)
                    {
                        aecChild.AddChildElement(mBArea, false);
                    }
                }
                ((BConstructionalElement)mBArea).ConstructSolidGeometry();

                // Each beam from GetBeams becomes a child of the area, so after the single undo
                // entry, one InsertTreeToDocument call puts the area and all its beams into the
                // document on this foil.
                AECElementList beamList = mBArea.GetBeams();
                AECElement myClone;
                foreach (IAECElement myEle in beamList)
                {
                    myClone = (AECElement)myEle;
                    mBArea.AddChildElement(myClone, false);
                }
                mBArea.AddUndoEntry(Document.UndoMode.eAdd, Brivelin.CyCore.UndoRedo.UndoManager.UndoType.eFinish);

                mBArea.InsertTreeToDocument(TreeArgs.defaultTreeArgs, this.foil, true);
            }
            return false;
        }
        #endregion

        #region Protected Methods

        protected override Tool.Result TransferPoint(Vector3 point)
        {
            try
            {
                // clickStep is raised before base.TransferPoint runs, so the base sees the step
                // this click belongs to. Trace: the first click goes 0 to 1 and sets the plane,
                // the second goes 1 to 2 and needs an edge, then P1 at 3, P2 at 4 and P3 at 5.
                clickStep++;

                base.TransferPoint(point);

                if (Referenceplane == null)
                {
                    // A click that sets the plane always counts as step 1, whatever clickStep
                    // held, so the next click lands in the edge branch.
                    clickStep = 1;

                    SetReferencePlane(point);

                    //c : initialiser figure de création
                    Poly.Points.Clear();

                    MultiCursor3D.cursorFlags = CursorMulti3DFlags.None;
                    MultiCursor3D.cursorFlags = CursorMulti3DFlags.edgeUnderCursor;
                }

                else if (clickStep == 2)
                {
                    Line3 edge = this.GetSnapEdge();
                    if (edge != null)
                    {
                        //mettre direction gravité    
                        this.SetPlumbDirection();
                        // A clone of the snapped edge is kept as refEdge, and the plumb direction
                        // is set only when an edge was found.
                        refEdge = edge.Clone() as Line3;

                        MultiCursor3D.cursorFlags = CursorMulti3DFlags.None;
                        MultiCursor3D.cursorFlags = CursorMulti3DFlags.crosswire | CursorMulti3DFlags.edgeAndPlumbEdge;
                    }
                    else
                    {
                        // Without an edge under the cursor the step is rolled back, so the next
                        // click retries the edge pick.
                        clickStep = 1;
                    }
                }

                else if (clickStep == 3)
                {
                    P1 = new Vector3(targetPoint);

                    MultiCursor3D.cursorFlags = CursorMulti3DFlags.None;
                    MultiCursor3D.cursorFlags = CursorMulti3DFlags.beam | CursorMulti3DFlags.crosswire | CursorMulti3DFlags.beamWireframe;
                }
                else if (clickStep == 4)
                {
                    //b : creer zone
                    P2 = new Vector3(targetPoint);

                    MultiCursor3D.cursorFlags = CursorMulti3DFlags.None;
                    MultiCursor3D.cursorFlags = CursorMulti3DFlags.beam | CursorMulti3DFlags.crosswire | CursorMulti3DFlags.beamWireframe;

                    //uniquement si couverture
                    if (mCyRoofSurfaceList != null && mCyRoofSurfaceList.Count > 0)
                    {
                        if (PlaceRunningBeams(P1, P2, null))
                        {
                            InsertBeams();
                        }
                        ResetTool();
                    }
                }
                else if (clickStep == 5)
                {
                    P3 = new Vector3(targetPoint);
                    if (PlaceRunningBeams(P1, P2, P3))
                    {
                        InsertBeams();
                    }
                    // The tool resets after the third point whether or not PlaceRunningBeams
                    // succeeded.
                    ResetTool();
                }

                return Result.OK;
            }
            catch (System.Exception ex)
            {
                // Only the stack trace is logged, and clickStep keeps the value it was raised to.
                Logging.Log(this, ex.StackTrace, LoggingType.Error);
                return Result.Error;
            }
        }
        #endregion

    }
}
