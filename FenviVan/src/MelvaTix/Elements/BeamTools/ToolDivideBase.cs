/*
 * Drives an interactive tool that lays out an area of divided beams along a picked edge of a
 * reference plane, and can also rebuild that layout from an existing divider. Mouse clicks move
 * clickStep through plane, edge and up to three area points. TransferPoint records each pick, and
 * ModifyCursorOnReplace previews the beams at the mouse position. Both call PlaceRunningBeams,
 * which fills the shared divider, mLocalMat, mCyRoofSurfaceList and AxisList. InsertBeams reads
 * that state, opens the area dialog and, once it is confirmed, adds the beams to the document,
 * rebuilding the roof crease or the whole roof shape when the area sits on a crease; ResetTool
 * then clears the state for the next run.
 */
using System;
using System.Text;
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyRoof;
using Brivelin.PrilaZo;

using FenviVan.MelvaTix.Tools;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Collections;
using Brivelin.CyCore.Tools;
using FenviVan.MelvaTix.Elements.Common;
using Brivelin.CyAEC.Materials;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.IxreTia;


namespace FenviVan.MelvaTix.Elements.BeamTools
{
    public class ToolDivideBase : ToolBeamBase
    {
        /// <summary>
        /// Within this class it is only written: InsertBeams copies fix start, fix end, beam height
        /// and beam width into its divider after the dialog is confirmed.
        /// </summary>
        protected BeamDivideProperties mRegisteredDivideProps;
        /// <summary>
        /// Working copy whose Divider is rewritten by every PlaceRunningBeams call (start, end,
        /// area length, beam count). InsertBeams overwrites its section and material from the roof
        /// before it hands a further clone to the dialog.
        /// </summary>
        protected BeamDivideProperties mClonedDivideProps;
        /// <summary>
        /// Crease surfaces projected into the edge frame. It is rebuilt on every PlaceRunningBeams
        /// call and stays empty unless a crease was found and its surfaces projected. A non-empty
        /// list lets the fourth click insert without a third point.
        /// </summary>
        protected Poly3List mCyRoofSurfaceList;
        /// <summary>
        /// PlaceRunningBeams gathers crease surfaces only when this and mAecParent are both set.
        /// InsertBeams finds the crease through this surface's Tag.
        /// </summary>
        protected CyRoofSurface mTheRoofSurface;
        /// <summary>
        /// Frame aligned with the reference edge inside the reference plane. PlaceRunningBeams
        /// reads x as the position along the edge and y as the offset across it. InsertBeams
        /// multiplies this frame by referencePlaneMatrix to get the area's world matrix.
        /// </summary>
        protected Matrix34 mLocalMat;

        public ToolDivideBase(Brivelin.CyCore.Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, ExclusiveMode exclusiveMode)
            : base(doc, foil, undoText, cursor, exclusiveMode)
        {

        }

       
        /// <summary>
        /// After this, SetStatusbarText prompts for a plane again, and because Referenceplane is
        /// null the next click in TransferPoint picks a new reference plane.
        /// </summary>
        protected void ResetTool()
        {
            MultiCursor3D.cursorFlags = CursorMulti3DFlags.None;

            this.AxisList.Clear();
            this.clickStep = 0;

            this.Referenceplane = null;

            this.mCyRoofSurfaceList = null;

            mAecParent = null;//AxisList.Clear() has no effect auf the mAecParend !!!
            mTheRoofSurface = null;
        }
        /// <summary>
        /// Axes are built from the given divider rather than the tool's own. This reuses mLocalMat
        /// and the surfaces from the last PlaceRunningBeams call, so that call must already have
        /// run.
        /// </summary>
        public void ShowCursorInAllViews(ParamFieldDivider divider)//needed by BeamDivideProperties to apply parserCursorEvent_CheckValue
        {
            AxisList.Clear();

            AxisList = divider.GetBeamAxisList(mLocalMat, mCyRoofSurfaceList);

            base.ShowCursorInAllViews();
        }
        /// <summary>
        /// Adds no handling of its own; keys go to ToolBeamBase.
        /// </summary>
        public override Tool.Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            return base.OnKeyDown(sender, e, viewMap);
        }

        /// <summary>
        /// Each prompt names the pick TransferPoint expects next: 0 is the plane, 1 the edge, and 2
        /// to 4 the first to third area point. Step 5 needs no prompt because that click resets the
        /// tool.
        /// </summary>
        public override void SetStatusbarText()
        {
            base.SetStatusbarText();

            if (clickStep == 0)
            {
                Brivelin.CyCore.Application.StatusbarText = ResourceHelper.GetString("strEnterPlane");
                return;
            }
            if (clickStep == 1)
            {
                Brivelin.CyCore.Application.StatusbarText = ResourceHelper.GetString("strBeamEnterEdge");
                return;
            }
            if (clickStep == 2)
            {
                Brivelin.CyCore.Application.StatusbarText = ResourceHelper.GetString("strBeamAreaPoint1");
                return;
            }
            if (clickStep == 3)
            {
                Brivelin.CyCore.Application.StatusbarText = ResourceHelper.GetString("strBeamAreaPoint2");
                return;
            }
            if (clickStep == 4)
            {
                Brivelin.CyCore.Application.StatusbarText = ResourceHelper.GetString("strBeamAreaPoint3");
                return;
            }
        }

        /// <summary>
        /// Preview while the mouse moves, skipped until a reference edge exists. Steps 1 and 2 show
        /// the plumb line. Step 3 previews P1 to the mouse, and the surface list built in that
        /// preview is what the fourth click checks. Step 4 uses the mouse as the third point that
        /// sets the area height.
        /// </summary>
        public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
        {
            base.ModifyCursorOnReplace(viewMap);

            if (refEdge == null)
                return;

            switch (clickStep)
            {
                case 1:
                    SetPlumbDirection();
                    SetPlumbPoints();
                    break;
                case 2:
                    SetPlumbDirection();
                    SetPlumbPoints();
                    break;
                case 3:
                    PlaceRunningBeams(P1, targetPoint, null);
                    break;
                case 4:
                    PlaceRunningBeams(P1, P2, targetPoint);
                    break;
            }
        }

        /// <summary>
        /// Stores the axis length for the base class. With a reference plane the axis is treated as
        /// plane-local and carried to world by referencePlaneMatrix; without one its points are
        /// used unchanged.
        /// </summary>
        public override Matrix34 GetBeamMatrix(Line3 axis)
        {
            axisLenght = axis.Length;
            if (referencePlane == null)
                return Matrix34.FromTwoPoints(axis.p1, axis.p2);

            Matrix34 mat = Matrix34.FromTwoPoints(axis.p1, axis.p2);
            return mat * referencePlaneMatrix;
        }

        protected override bool SetReferencePlane(Vector3 point)
        {
            bool bRet = base.SetReferencePlane(point);

            return bRet;
        }
        /// <summary>
        /// Cyroof gets the beamssegments in the world matrix and should transform this in its own coordinate matrix.
        /// To folow the beam inclination(if beamwidth is defined like for a rakefelds) it is imponderable to hand the 
        /// beamwidth to CyRoof for the transformations between CyRoof and world. To avoid problems or imposing on Cyroof
        /// the calculation of the beam inclination(rake) is done in world coordinates. For this reson we need our own
        /// transformation function to handle this with contex to avoid transformation errors and wrong hight values.
        /// </summary>
        protected bool PlaceRunningBeams(Vector3 p1, Vector3 p2, Vector3 p3)
        {
            // The edge and the picked points are first taken into plane-local coordinates by
            // ReferenceplaneMatrixInvers, then into the edge frame by rmat. Their x and y are
            // compared in that frame.
            try
            {
                Line3 lineRef = new Line3(ReferenceplaneMatrixInvers.MultPoint(refEdge.p1), ReferenceplaneMatrixInvers.MultPoint(refEdge.p2));
                Matrix34 mat = Matrix34.FromTwoPoints(lineRef.p1, lineRef.p2);
                Matrix34 rmat = Matrix34.FromTwoPointsInvers(lineRef.p1, lineRef.p2);

                Vector3 ptW1 = ReferenceplaneMatrixInvers.MultPoint(p1);
                Vector3 ptW2 = ReferenceplaneMatrixInvers.MultPoint(p2);
                ptW1 = rmat.MultPoint(ptW1);
                ptW2 = rmat.MultPoint(ptW2);

                ParamFieldDivider param = mClonedDivideProps.Divider;
                // Zeroed on each call so that a count from an earlier preview is not kept.
                param.mCntBeams = 0;
                // Without a third point the area length defaults to 3, on whichever side of the
                // edge p2 lies. A third point replaces it with its own offset from the edge.
                double height = 3;
                if (p3 != null)//we have 3 points, we need to find out in which direction p3 is
                {
                    Vector3 ptW3 = ReferenceplaneMatrixInvers.MultPoint(p3);
                    ptW3 = rmat.MultPoint(ptW3);
                    // A third point within 0.001 of the edge line gives no height, so the call
                    // returns false before AxisList is cleared and the previous preview axes
                    // remain.
                    if (Util.Abs(ptW3.y) > 0.001)
                    {
                        // When the third point lies on the negative side, the refEdge field itself
                        // is reversed and all three points are transformed again into the new
                        // frame before the height is read. The reversal stays for later previews
                        // and reaches InsertBeams through mLocalMat.
                        if (ptW3.y < -0.00001)//invert direction of reflinie
                        {
                            refEdge = new Line3(refEdge.p2.Clone() as Vector3, refEdge.p1.Clone() as Vector3);
                            lineRef = new Line3(ReferenceplaneMatrixInvers.MultPoint(refEdge.p1), ReferenceplaneMatrixInvers.MultPoint(refEdge.p2));
                            mat = Matrix34.FromTwoPoints(lineRef.p1, lineRef.p2);
                            rmat = Matrix34.FromTwoPointsInvers(lineRef.p1, lineRef.p2);

                            ptW1 = ReferenceplaneMatrixInvers.MultPoint(p1);
                            ptW2 = ReferenceplaneMatrixInvers.MultPoint(p2);
                            ptW3 = ReferenceplaneMatrixInvers.MultPoint(p3);
                            ptW1 = rmat.MultPoint(ptW1);
                            ptW2 = rmat.MultPoint(ptW2);
                            ptW3 = rmat.MultPoint(ptW3);
                        }
                        height = ptW3.y;
                    }
                    else
                        return false;
                }
                else if (ptW2.y < -0.001)//height direction is oposit from reflinie
                    height *= -1;
                
                // Start and end are the two along-edge positions in ascending order, whichever was
                // clicked first: p1 at x 5 and p2 at x 2 give start 2 and end 5.
                if (ptW1.x < ptW2.x)
                {
                    param.mStartPos = ptW1.x;
                    param.mEndPos = ptW2.x;
                }
                else
                {
                    param.mStartPos = ptW2.x;
                    param.mEndPos = ptW1.x;
                }

                // Saved for InsertBeams and ShowCursorInAllViews; it reflects any edge reversal
                // made above.
                mLocalMat = mat;

                // Signed. For example, with only two points and p2 at y -0.5 in the edge frame,
                // the area length is -3.
                param.mAreaLen = height;

                AxisList.Clear();
                mCyRoofSurfaceList = new Poly3List();
                BaseRoofCrease mBaseRoofCrease = null;

                if (mAecParent != null && mTheRoofSurface != null)//error if de-register checkbox is activated and crease is available
                {
                    mBaseRoofCrease = mAecParent.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                    if (mBaseRoofCrease != null)
                    {
                        Type type = mAecParent.GetType();
                        // Combines the plane inverse with the edge inverse so that the surfaces
                        // land in the same frame as ptW1 and ptW2.
                        Matrix34 pmat = ReferenceplaneMatrixInvers * rmat;

                        // Only children of the crease with the same runtime type as mAecParent are
                        // projected, and surfaces that return no projection are skipped.
                        BaseObjectCollList surfaceColl = mBaseRoofCrease.FindChildren(type, false);
                        if (surfaceColl != null)
                        {
                            foreach (object o in surfaceColl)
                            {
                                BaseRoofSurface surface = (BaseRoofSurface)o;

                                CyRoofSurface roofSurfaceProj = surface.GetRoofSurface(pmat);
                                if (roofSurfaceProj != null)
                                    mCyRoofSurfaceList.Add(roofSurfaceProj);
                            }
                        }
                    }
                    AxisList = param.GetBeamAxisList(mat, mCyRoofSurfaceList);
                }
                // Without a crease the axes are computed with no surfaces. This also replaces the
                // list computed inside the block above when that block found no crease.
                if (mBaseRoofCrease == null)
                    AxisList = param.GetBeamAxisList(mat, null);

                return true;
            }
            catch (Exception e)
            {
                // Only the stack trace is logged. The caller gets false, and TransferPoint then
                // skips InsertBeams.
                Logging.Log(this, e.StackTrace, LoggingType.Warning);
                return false;
            }
        }
        /// <summary>
        /// Main function for inserting the BeamDivideProperties
        /// </summary>
        protected bool InsertBeams()
        {
            // Records whether the views were actually disabled, so that the finally block
            // re-enables them only in that case, including on cancel or exception.
            bool tmpRes = false;
            try
            {

                tmpRes = document.DisableAllViewMans();

                // World matrix of the area: the edge frame from the last PlaceRunningBeams call,
                // carried out of the reference plane.
                Matrix34 lmat = mLocalMat * referencePlaneMatrix;

                // Only an area on a roof surface inside a crease of a roof shape takes its beam
                // section and material from the roof. Otherwise the divider keeps its own values.
                BaseRoofSurface roofSurface = mAecParent as BaseRoofSurface;
                if (roofSurface != null)
                {
                    BaseRoofCrease mBaseRoofCrease = roofSurface.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;

                    if (mBaseRoofCrease != null)
                    {
                        RoofCreaseProperties roofCreaseProps = mBaseRoofCrease.BaseProps as RoofCreaseProperties;
                        BaseRoofShape baseRoofShape = roofCreaseProps.Data.ParentRoof as BaseRoofShape;

                        if (baseRoofShape != null)
                        {
                            // Double surfaces take the double roof section and all others the
                            // rafter section. The left and right widths are set equal to the width
                            // in both cases.
                            if (mAecParent is BaseRoofDoubleSurface)
                            {
                                mClonedDivideProps.Divider.mBeamHeight = roofCreaseProps.Data.DoubleRoofHeight;
                                mClonedDivideProps.Divider.mBeamWidth = roofCreaseProps.Data.DoubleRoofWidth;
                                mClonedDivideProps.Divider.mBeamWidthLeft = roofCreaseProps.Data.DoubleRoofWidth;
                                mClonedDivideProps.Divider.mBeamWidthRight = roofCreaseProps.Data.DoubleRoofWidth;
                            }
                            else
                            {
                                mClonedDivideProps.Divider.mBeamHeight = roofCreaseProps.Data.Rafter.Height;
                                mClonedDivideProps.Divider.mBeamWidth = roofCreaseProps.Data.Rafter.Width;
                                mClonedDivideProps.Divider.mBeamWidthLeft = roofCreaseProps.Data.Rafter.Width;
                                mClonedDivideProps.Divider.mBeamWidthRight = roofCreaseProps.Data.Rafter.Width;
                            }

                            AECMaterial material = null;
                            // Roof material slot 7 is copied into the first divider material. If
                            // the divider has no material, a new one built from that slot is
                            // added, so in this branch the divider ends with at least one
                            // material.
                            if (mClonedDivideProps.Materials.Count > 0)
                            {
                                material = mClonedDivideProps.Materials[0] as AECMaterial;
                                material.CopyValuesFrom(baseRoofShape.RoofProps.Materials[7] as AECMaterial);
                                material.ResetVisuMaterialIndex();
                            }
                            else
                            {
                                material = new AECMaterial(baseRoofShape.RoofProps.Materials[7] as AECMaterial);
                                material.ResetVisuMaterialIndex();
                                mClonedDivideProps.Materials.Add(material);
                            }
                        }
                    }
                }

                // The dialog edits its own clone of the properties, and multiTool3D gives it a
                // reference to this tool.
                BaseBeamArea mBaseBeamArea = new BaseBeamArea(document, mClonedDivideProps.Clone() as BeamDivideProperties, lmat);
                mBaseBeamArea.multiTool3D = this;

                if (mBaseBeamArea.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    //transfer copy Fix start / fix and to the original data input record because of not returning rightly values by ShowDialog()
                    mRegisteredDivideProps.Divider.mFixStart = mBaseBeamArea.DivideProperties.Divider.mFixStart;
                    mRegisteredDivideProps.Divider.mFixEnd = mBaseBeamArea.DivideProperties.Divider.mFixEnd;
                    mRegisteredDivideProps.Divider.mBeamHeight = mBaseBeamArea.DivideProperties.Divider.mBeamHeight;
                    mRegisteredDivideProps.Divider.mBeamWidth = mBaseBeamArea.DivideProperties.Divider.mBeamWidth;

                    // The crease is looked up through the Tag of mTheRoofSurface, not through
                    // mAecParent. With no crease, the area is inserted directly, placed under the
                    // surface if one was found.
                    BaseRoofCrease mRoofCrease = null;
                    BaseRoofSurface baseRoofSurface = null;
                    if (mTheRoofSurface != null)
                        baseRoofSurface = mTheRoofSurface.Tag as BaseRoofSurface;
                    if (baseRoofSurface != null)
                        mRoofCrease = baseRoofSurface.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;

                    if (mRoofCrease == null)
                    {
                        if (baseRoofSurface != null)
                            baseRoofSurface.AddChildElement(mBaseBeamArea);
                        mBaseBeamArea.ConstructSolidGeometry();

                        AECElementList beamColl = mBaseBeamArea.GetBeams();
                        // Each beam becomes a child of the area, and node elements are flagged as
                        // manually editable.
                        foreach (AECElement childElement in beamColl)
                        {
                            AECElement childElem = childElement as AECElement;
                            AECNcNodeElement nodeElement = childElem as AECNcNodeElement;
                            if (nodeElement != null)
                                nodeElement.IsManualPossible = true;
                            mBaseBeamArea.AddChildElement(childElem);
                        }

                        // The undo entry is recorded as a creation before the tree is inserted.
                        mBaseBeamArea.AddUndoEntry(Document.UndoMode.Create, UndoManager.UndoType.New);
                        mBaseBeamArea.InsertTreeToDocument(TreeArgs.defaultTreeArgs, foil);
                    }
                    else
                    {
                        // When the carpentry plugin test passes, the whole roof shape is the unit
                        // that changes; otherwise only the crease changes. The undo entry captures
                        // that unit before any change.
                        BaseRoofShape baseRoofShape = mRoofCrease.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
                        bool bTimberDetailsBehaviour = RoofUtils.TestExistCarpentryPlugin(baseRoofShape);

                        TreeUndoEntry undoEntry = new TreeUndoEntry(document, UndoManager.UndoType.Change, undoText);
                        if (bTimberDetailsBehaviour)
                            undoEntry.AddUndoElement(baseRoofShape);
                        else
                            undoEntry.AddUndoElement(mRoofCrease);
                        undoEntry.CloseEntry();

                        // The area is added and built first, because its beams are the hangers
                        // used below. The unit is then removed from the document, rafters and
                        // trimmers are recomputed, and the unit is finally rebuilt and reinserted.
                        baseRoofSurface.AddChildElement(mBaseBeamArea);
                        mBaseBeamArea.ConstructSolidGeometry();
                        AECElementList beamColl = mBaseBeamArea.GetBeams();

                        //deregister old Beams or BaseRoofCrease, depending from crease type
                        if (!bTimberDetailsBehaviour)
                            mRoofCrease.RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);
                        else
                            baseRoofShape.RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);

                        // Rafters found under the crease are fed to ComputeRafterRays together
                        // with the new beams acting as hangers.
                        BaseObjectCollList rafters = ComponentBaseUtils.FindChildrenOnlyNotGeometricManuel(mRoofCrease, typeof(BeamRafter), true);
                        RoofStaticalStructure rStatStruct = new RoofStaticalStructure(mRoofCrease.FindParent(typeof(BaseRoofShape)) as AECRoofElement);

                        BaseObjectCollList newHangers = new BaseObjectCollList();
                        foreach (AECElement hanger in beamColl)
                        {
                            BaseObject addElem = hanger as BaseObject;
                            newHangers.Add(addElem);
                        }

                        RayXYZArray nogchins = new RayXYZArray();
                        // Returns rafter rays and fills nogchins with trimmer positions. The loops
                        // below read a RafterCutInfo or a TrimmerCutInfo from each ray's Tag.
                        RayXYZArray rays = rStatStruct.ComputeRafterRays(mRoofCrease, rafters, newHangers, nogchins);

                        foreach (RayXYZ ray in rays.Rays)
                        {
                            RoofStatics.RafterCutInfo thisNode = ray.Tag as RoofStatics.RafterCutInfo;
                            // Each new rafter takes its parent beam's properties with the cut
                            // node, is built, and is placed under the area.
                            BaseNcBeamProperties props = new BaseNcBeamProperties(thisNode.parentBeam.BeamProperties, thisNode.ncNode);
                            BeamRafter rafter = mRoofCrease.CreateRafter(document, props);
                            rafter.Document = document;
                            rafter.ConstructSolidGeometry();
                            mBaseBeamArea.AddChildElement(rafter);
                        }

                        if (nogchins.Count > 0)
                        {
                            foreach (RayXYZ node in nogchins.Rays)
                            {
                                RoofStatics.TrimmerCutInfo divPos = node.Tag as RoofStatics.TrimmerCutInfo;

                                // Trimmer properties come from the parent element at the cut
                                // location, combined with the cut node.
                                BaseNcBeamProperties hangerProps = FenviVan.MelvaTix.Elements.Beams.BeamTrimmerJoint.getProp(divPos.ParentAECElement, divPos.location);
                                BaseNcBeamProperties ncProps = new BaseNcBeamProperties(hangerProps, divPos.ncNode);
                                BeamTrimmerJoint trimmerColl = new BeamTrimmerJoint(document, ncProps);
                                trimmerColl.Document = document;
                                trimmerColl.ConstructSolidGeometry();

                                mBaseBeamArea.AddChildElement(trimmerColl);
                            }
                        }

                        // Only the unit removed above is rebuilt and reinserted. For the roof
                        // shape, the user is asked first whether generation should be restricted.
                        if (!bTimberDetailsBehaviour)
                        {
                            mRoofCrease.ConstructSolidGeometry();
                            mRoofCrease.InsertTreeToDocument(TreeArgs.defaultTreeArgs, foil);
                        }
                        else
                        {
                            bool bSkipGeneration = RoofUtils.AskTimberDetailsRestrict(baseRoofShape);
                            baseRoofShape.ConstructSolidGeometryEx(true, bSkipGeneration, true);
                            baseRoofShape.InsertTreeToDocument(TreeArgs.defaultTreeArgs, foil);
                        }
                    }
                    // True only after the dialog was confirmed; a cancel returns false without
                    // touching the document.
                    return true;
                }
                else
                    return false;
            }
            catch (Exception e)
            {
                Logging.Log(this, e.StackTrace, LoggingType.Warning);
                return false;
            }
            finally
            {
                if (tmpRes)
                    document.EnableAllViewMans();
            }
        }

        /// <summary>
        /// Restores the tool state from an existing divider. Its parent must be a beam area lying
        /// under a roof surface, a crease and a section; any missing ancestor returns false before
        /// any state changes. Returns true even when PlaceRunningBeams fails.
        /// </summary>
        public bool CreateRunningData(BeamDivideProperties dividerProps)
        {
            BaseBeamArea dummy = dividerProps.Parent as BaseBeamArea;
            if (dummy == null)
                return false;

            BaseRoofSurface arePa = dummy.FindParent(typeof(BaseRoofSurface)) as BaseRoofSurface;
            if (arePa == null)
                return false;

            BaseRoofCrease mBaseRoofCrease = dummy.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
            if (mBaseRoofCrease == null)
                return false;

            BaseRoofSection parentSection = arePa.FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
            if (parentSection == null)
                return false;

            // The reference edge comes from the section, not from a pick.
            refEdge = parentSection.SectionProperties.Data.ReferenceEdge.Clone() as Line3;
            mClonedDivideProps = dividerProps.Clone() as BeamDivideProperties;

            CyRoofSurface curSurface = arePa.RoofSurface;
            Plane plane = curSurface.GetPolygonPlane();
            // The plane is built from the surface polygon's plane, using normal times D as its
            // point.
            referencePlane = new PlanePN(plane.Normal * plane.D, plane.Normal);
            mTheRoofSurface = curSurface;
            mAecParent = arePa;

            // Here the reference plane frame is the crease's global matrix, not one derived from a
            // picked plane.
            referencePlaneMatrix = mBaseRoofCrease.GetGlobalMatrix();
            referencePlaneMatrixInvers = Matrix34.Invert(referencePlaneMatrix);

            // Start and end are placed on the local x axis at zero offset and mapped to world, so
            // that PlaceRunningBeams can map them back into the edge frame.
            Vector3 p1 = referencePlaneMatrix.MultPoint(new Vector3(dividerProps.Divider.mStartPos, 0, 0));
            Vector3 p2 = referencePlaneMatrix.MultPoint(new Vector3(dividerProps.Divider.mEndPos, 0, 0));

            CreateCursor();

            MultiCursor3D.cursorFlags = CursorMulti3DFlags.beam | CursorMulti3DFlags.crosswire | CursorMulti3DFlags.beamWireframe;
            this.P1.CopyValuesFrom(p1);
            TargetPoint = new Vector3(p2);

            // Only two points are passed, so the area length is the default 3, signed by the side
            // on which p2 lies.
            PlaceRunningBeams(p1, p2, null);

            return true;
        }
        protected override Tool.Result TransferPoint(Vector3 point)
        {
            try
            {
                // The step is advanced before the dispatch below, so each branch sees the number
                // of the pick just made.
                clickStep++;
                base.TransferPoint(point);
                if (Referenceplane == null)
                {
                    // If GetPlaneNextStep leaves the step at 1, the increment brings it to 2. The
                    // same click is then also tried as the edge pick.
                    clickStep = 1;
                    SetReferencePlane(point);

                    Poly.Points.Clear();

                    MultiCursor3D.cursorFlags = CursorMulti3DFlags.None;
                    MultiCursor3D.cursorFlags = CursorMulti3DFlags.edgeUnderCursor;
                    GetPlaneNextStep(ref clickStep);
                    clickStep++;
                }

                if (clickStep == 2)
                {
                    // With no edge under the cursor the step falls back to 1, so the next click
                    // retries the edge.
                    Line3 hitLine = GetSnapEdge();
                    if (hitLine != null)
                    {
                        this.refEdge = hitLine.Clone() as Line3;

                        SetPlumbDirection();

                        MultiCursor3D.cursorFlags = CursorMulti3DFlags.None;
                        MultiCursor3D.cursorFlags = CursorMulti3DFlags.crosswire | CursorMulti3DFlags.edgeAndPlumbEdge;
                    }
                    else
                        clickStep = 1;
                }
                else if (clickStep == 3)
                {
                    P1 = new Vector3(targetPoint);

                    MultiCursor3D.cursorFlags = CursorMulti3DFlags.None;
                    MultiCursor3D.cursorFlags = CursorMulti3DFlags.beam | CursorMulti3DFlags.crosswire | CursorMulti3DFlags.beamWireframe;
                }
                else if (clickStep == 4)
                {
                    P2 = new Vector3(targetPoint);

                    MultiCursor3D.cursorFlags = CursorMulti3DFlags.None;
                    MultiCursor3D.cursorFlags = CursorMulti3DFlags.beam | CursorMulti3DFlags.crosswire | CursorMulti3DFlags.beamWireframe;

                    // Two points are enough when the last preview found crease surfaces. Otherwise
                    // the tool stays at step 4 and waits for a third point to set the height.
                    if (mCyRoofSurfaceList != null && mCyRoofSurfaceList.Count > 0)
                    {
                        if (PlaceRunningBeams(P1, P2, null))
                            InsertBeams();

                        // Runs whether insertion succeeded, was cancelled or failed to place.
                        ResetTool();
                    }
                }
                else if (clickStep == 5)
                {
                    P3 = new Vector3(targetPoint);

                    // The third point fixes the side and height before insertion, and the tool
                    // resets either way.
                    if (PlaceRunningBeams(P1, P2, P3))
                        InsertBeams();

                    ResetTool();
                }
                return Result.Ok;
            }
            catch (Exception e)
            {
            	// clickStep has already been advanced when an exception reaches here.
            	Logging.Log(this, e.StackTrace, LoggingType.Warning);
                return Result.Fail;
            }            
        }
        /// <summary>
        /// The element the area attaches to. PlaceRunningBeams, InsertBeams and CreateRunningData
        /// read or set it, and ResetTool clears it.
        /// </summary>
        public AECElement AecParent
        {
            get { return mAecParent; }
            set { mAecParent = value; }
        }
    }
}
