/*
 * Places automatic CNC joints on roof timbers: birdmouths where rafters rest on purlins and where
 * hip or valley beams rest on purlins, paired saw cuts where one hip or valley beam ends against
 * another, and drillings through tie pieces and the rafters they clamp. Each joint is requested by
 * filling a ParaBirdmouthEvent or ParaDrillingEvent and firing AECEvents.FireOnPlaceCnc with the
 * automatic roof-style description. Contact between beams is found with TestCollisonOfTwoElements.
 * Beams that received a joint go into the shared constuctAgainList. PlaceRafterBirdmouths(list)
 * and PlaceHipValleyBirdmouths(list) walk the roof and hand each candidate to their overloads.
 * Each method catches and logs its own exceptions instead of passing them on.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyAEC.Elements;
using Brivelin.CyRoof;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MiviLio.NcStruct.CAM;
using FenviVan.MiviLio.NcStruct.CAM.Birdmouths;
using FenviVan.MiviLio.NcStruct.CAM.Drilling;

namespace FenviVan.MelvaTix.IxreTia
{
    public partial class RoofStaticalStructure
    {
        /// <summary>
        /// For every rafter found recursively under the crease rc, tests it against each purlin in
        /// CutList and fires one birdmouth event per colliding pair, with a marking on the purlin.
        /// A single event parameter object and args object serve all pairs; their element fields
        /// are overwritten before each fire.
        /// </summary>
        void PlaceRafterBirdmouths(BaseRoofCrease rc, BaseObjectCollList CutList)
        {
            try
            {
                // With an empty cut list there is nothing to test against, so the rafter search is
                // skipped.
                if (CutList.Count < 1)
                {
                    return;
                }
                BaseObjectCollList rafters = rc.FindChildren(typeof(BeamRafter), true);
                ParaBirdmouthEvent para = new ParaBirdmouthEvent(null, null, true);
                para.isAutoCnc = true;
                AECEventArgs birdMouthArgs = new AECEventArgs(para, eAECEventArgsDescription.eRoofStyleCncJointsAutomatic);

                foreach (BeamRafter rafter in rafters)
                {
                    // Rafters that are manually flagged as removed from CNC get no automatic
                    // birdmouth.
                    if (rafter.IsManuel(ComponentManuelFlags.removed_CNC))
                    {
                        continue;
                    }
                    // Builds the rafter's solid geometry when its bough has no box object yet,
                    // before the collision tests below use it.
                    if (rafter.Bough.boxObject == null)
                    {
                        rafter.ConstructSolidGeometry();
                    }
                    // A rafter that touches several purlins is still added to constuctAgainList
                    // only once.
                    bool saveIt = false;
                    foreach (BeamPurlin purlin in CutList)
                    {
                        if (TestCollisonOfTwoElements(rafter, purlin))
                        {
                            para.birdMouthElement = rafter;
                            para.supportingElement1 = purlin;
                            para.withMarkingOnSupportingElement = true;
                            AECEvents.FireOnPlaceCnc(this, birdMouthArgs);
                            saveIt = true;
                        }
                    }
                    if (saveIt)
                    {
                        constuctAgainList.Add(rafter);
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);
            }
        }

        /// <summary>
        /// Collects from the given list the elements whose "Purlin" attribute is "TypRidgePurlin",
        /// compared without case. Then, for each roof section found recursively, adds these ridge
        /// purlins to the section's own purlins. Each crease directly under that section then gets
        /// rafter birdmouths against the combined list, so the rafters can also sit on a ridge
        /// purlin held elsewhere in the tree.
        /// </summary>
        void PlaceRafterBirdmouths(BaseObjectCollList rafters)
        {
            try
            {
                BaseObjectCollList purlins = new BaseObjectCollList();
                foreach (BeamPurlin purlin in rafters)
                {

                    NcAttribute attr = purlin.Bough.Attributes.Find("Purlin");
                    if (attr != null && string.Compare("TypRidgePurlin", attr.mVal, true) == 0)
                    {
                        purlins.Add(purlin);
                    }
                }

                BaseObjectCollList sections = roof.FindChildren(typeof(BaseRoofSection), true);
                foreach (BaseRoofSection section in sections)
                {
                    BaseObjectCollList sectionChildren = section.FindChildren(typeof(BeamPurlin), true, typeof(BaseDormerShape));
                    BaseObjectCollList cutList1 = section.FindChildren(typeof(BaseRoofCrease), false);
                    foreach (BeamPurlin purlin in purlins)
                    {
                        // The Contains check keeps a ridge purlin that is already a child of this
                        // section from being listed twice, which would fire its birdmouth twice.
                        if (!sectionChildren.Contains(purlin))
                        {
                            sectionChildren.Add(purlin);
                        }
                    }
                    foreach (BaseRoofCrease rc in cutList1)
                    {
                        PlaceRafterBirdmouths(rc, sectionChildren);
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);
            }
        }

        /// <summary>
        /// Places birdmouths of one hip or valley beam on the purlins it collides with. For each
        /// colliding purlin it stores the purlin page's Y axis (Directions) and Z axis (Normals),
        /// plus a ray along the page X axis that carries the page in its Tag. A null Tag then marks
        /// a purlin as already used or dropped. For hip beams (eRoofAngle), purlins are paired or
        /// thinned out first. Branch saws are added when cutList is given.
        /// </summary>
        void PlaceHipValleyBirdmouths(AECNcNodeElement roofEdgeSupport, BaseObjectCollList supporters, BaseObjectCollList cutList)
        {
            try
            {
                double epsi = .0001;
                ParaBirdmouthEvent para = new ParaBirdmouthEvent(null, null, null,true);
                AECEventArgs birdMouthArgs = new AECEventArgs(para, eAECEventArgsDescription.eRoofStyleCncJointsAutomatic);
                para.isAutoCnc = true;

                bool save = false;
                List<BeamPurlin> supportingBeams = new List<BeamPurlin>();
                List<Vector3> Directions = new List<Vector3>();
                List<Vector3> Normals = new List<Vector3>();
                List<RayXYZ> AxisCenters = new List<RayXYZ>();
                foreach (BeamPurlin purlin in supporters)
                {
                    if (TestCollisonOfTwoElements(roofEdgeSupport, purlin))
                    {
                        NcPage purlinRefPage = new NcPage(purlin.Bough, eRefPageTyp.eRPT_NormalNotRotatedY_XZ, false);
                        Matrix34 mat = purlinRefPage.matrix;
                        Directions.Add(mat.MultNormalNotNormalize(new Vector3(0, 1, 0)));
                        Normals.Add(mat.MultNormalNotNormalize(new Vector3(0, 0, 1)));
                        AxisCenters.Add(new RayXYZ(true, mat.Origin, mat.MultPointX(1), purlinRefPage));
                        supportingBeams.Add(purlin);
                    }
                }

                for (int indI = 0; indI < supportingBeams.Count; indI++)
                {
                    // This purlin was taken as second support or dropped by an earlier pairing
                    // step.
                    if (AxisCenters[indI].Tag == null)
                    {
                        continue;
                    }
                    BeamPurlin purlin = supportingBeams[indI];
                    BeamPurlin purlin2 = null;
                    if (roofEdgeSupport.Bough.Typ == eNcBoughTyp.eRoofAngle)
                    {
                        for (int indJ = 0; indJ < supportingBeams.Count; indJ++)
                        {
                            // Only purlins whose Y direction and axis direction both rise by no
                            // more than 0.001 in z are compared; a NaN component also passes,
                            // because the tests are negated "greater than" checks.
                            if (indJ != indI && AxisCenters[indJ].Tag != null && !(Directions[indI].z > .001) && !(Directions[indJ].z > .001) && !(AxisCenters[indI].Dir.z > .001) && !(AxisCenters[indJ].Dir.z > .001))
                            {
                                // Reference height is the axis origin z plus a quarter of the beam
                                // height (.5 * .5). Example: origin z 3.0 and height 0.2 give
                                // 3.05. If two purlins match within 0.001, the second becomes
                                // supportingElement2 and its Tag is cleared so it gets no event of
                                // its own.
                                double zi = AxisCenters[indI].Org.z + .5 * supportingBeams[indI].NcBeamProperties.Height * .5;
                                double zj = AxisCenters[indJ].Org.z + .5 * supportingBeams[indJ].NcBeamProperties.Height * .5;
                                if (Math.Abs(zi - zj) < .001)
                                {
                                    purlin2 = supportingBeams[indJ];
                                    AxisCenters[indJ].Tag = null;
                                    break;
                                }
                                // If both purlins lie with their normals tilted up (z > 0.1) and
                                // their axes are not parallel (cross product length > 0.0001),
                                // their height bands are compared below.
                                if (Normals[indI].z > .1 && Normals[indJ].z > .1)
                                {
                                    Vector3 cross = Vector3.CrossProduct(Vector3.Normalize(AxisCenters[indI].Dir), Vector3.Normalize(AxisCenters[indJ].Dir));
                                    if (cross.Length > .0001)
                                    {
                                        // The lower band edge is origin z minus a quarter height,
                                        // so each purlin covers [zv, z]. The four tests check
                                        // whether either band touches the other, within epsi.
                                        double zvi = AxisCenters[indI].Org.z - .5 * supportingBeams[indI].NcBeamProperties.Height * .5;
                                        double zvj = AxisCenters[indJ].Org.z - .5 * supportingBeams[indJ].NcBeamProperties.Height * .5;
                                        if ((zvi > zvj - epsi && zvi < zj + epsi)
                                            || (zi > zvj - epsi && zi < zj + epsi)
                                            || (zvj > zvi - epsi && zvj < zi + epsi)
                                            || (zj > zvi - epsi && zj < zi + epsi))
                                        {
                                            // For overlapping bands only the higher purlin is
                                            // kept. When j is higher, i is dropped, j becomes the
                                            // support and any pending second support is cleared.
                                            // Example: zi 3.05 and zj 3.10 keep j.
                                            if (zi > zj)
                                            {
                                                AxisCenters[indJ].Tag = null;
                                            }
                                            else
                                            {
                                                AxisCenters[indI].Tag = null;
                                                purlin = supportingBeams[indJ];
                                                purlin2 = null;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Fires a hip/valley-to-purlin birdmouth on the kept purlin, with purlin2 as
                    // second support when a matching pair was found.
                    if (purlin != null)
                    {
                        para.birdMouthElement = roofEdgeSupport;
                        para.supportingElement1 = purlin;
                        para.supportingElement2 = purlin2;
                        para.withMarkingOnSupportingElement = true;
                        para.placeType = eBirdmouthPlaceType.eHipValleyRafterToPurlin;
                        AECEvents.FireOnPlaceCnc(this, birdMouthArgs);
                        save = true;
                    }
                }
                // Only the hip pass supplies a cutList. The `as` cast yields null for other beam
                // types, and PlaceBranchSaws returns at once for null.
                if (cutList != null)
                {
                    PlaceBranchSaws(roofEdgeSupport as BeamAngleValley, cutList, ref save);
                }
                if (save)
                {
                    constuctAgainList.Add(roofEdgeSupport);
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);
            }
        }
        /// <summary>
        /// Builds two vertical cutting planes where branch1 meets the edge of branch2, returned
        /// through pln1 and pln2. Returns false only when an exception was caught; the ref planes
        /// may then be partly set.
        /// </summary>
        bool GetBranchSawPlanes(BeamAngleValley branch1, BeamAngleValley branch2, ref PlanePN pln1, ref PlanePN pln2)
        {
            try
            {
                CyRoofEdge branchEdge = branch2.roofEdgeReference as CyRoofEdge;
                Vector3 pn1 = ((Vector3)branchEdge).Clone() as Vector3;
                Vector3 pn2 = branchEdge.P2.Clone() as Vector3;
                // Orders the edge endpoints so pn1 is the lower and pn2 the higher one; the later
                // steps depend on this.
                if(pn1.z > pn2.z)
                {
                    Vector3 swap = pn1;
                    pn1 = pn2;
                    pn2 = swap;
                }
                RayXYZ termination = new RayXYZ(true, pn1, pn2);
                eRefPageTyp pageType1 = NcPage.GetBottomPage(branch1.Bough);
                eRefPageTyp pageType2 = NcPage.GetBottomPage(branch2.Bough);
                NcPage page1 = new NcPage(branch1.Bough, pageType1, true);
                NcPage page2 = new NcPage(branch2.Bough, pageType2, true);
                // XZ planes at plus and minus half of branch1's width (sizeY) are its two side
                // faces.
                PlanePN posY = page1.GetPlaneXZ(.5 * page1.sizeY);
                PlanePN negY = page1.GetPlaneXZ(-.5 * page1.sizeY);
                termination.InterSection(posY);
                termination.InterSection(negY);
                PlanePN valleyEdge = null;
                Vector3 temp = page1.matrixInvers.MultPoint(pn1);
                Vector3 temp2 = page1.matrixInvers.MultPoint(pn2);
                // Picks the side face toward which the lower endpoint lies, judged by its y in
                // branch1's local frame.
                if (temp.y > 0)
                {
                    valleyEdge = (posY) * page1.matrixInvers;
                }
                else
                {
                    valleyEdge = (negY) * page1.matrixInvers;
                }
                // Branch2's two side rays and the chosen face are moved into the same frame by
                // page1.matrixInvers, so they can be intersected. The hit points are mapped back
                // with page1.matrix.
                RayXYZ v1 = page2.GetRay(.5 * page2.sizeY, 0) * page1.matrixInvers;
                RayXYZ v2 = page2.GetRay(-.5 * page2.sizeY, 0) * page1.matrixInvers;
                RayXYZ checkRay2 = termination * page1.matrixInvers;
                Vector3 cut1 = v1.InterSection(valleyEdge);
                Vector3 cut2 = v2.InterSection(valleyEdge);
                cut1 = page1.matrix.MultPoint(cut1);
                cut2 = page1.matrix.MultPoint(cut2);
                Vector3 iv = pn2 - cut2;
                Vector3 vi = pn2 - cut1;
                // Each plane passes through a hit point and has the horizontal normal (-y, x, 0),
                // which is perpendicular in XY to the line from that point to pn2. Example: iv =
                // (1, 0, 0.5) gives normal (0, 1, 0).
                pln1 = new PlanePN(cut2, Vector3.Normalize(new Vector3(-iv.y, iv.x, 0)));
                pln2 = new PlanePN(cut1, Vector3.Normalize(new Vector3(-vi.y, vi.x, 0)));

                // When the lower endpoint lies off branch1's local x axis by more than 0.001, x
                // times sign(y) picks which plane is rebuilt. That plane's normal becomes the
                // other's turned 90° in XY, and its point moves to where a ray from pn2 along the
                // other normal hits the side face.
                if (Util.Abs(temp.x) > .001)
                {
                    double side = temp.x * (Math.Sign(temp.y));
                    if (side < 0)
                    {
                        RayXYZ rNeg = new RayXYZ(false, pn2, pln2.Normal);
                        pln1.Normal.x = -pln2.Normal.y;
                        pln1.Normal.y = pln2.Normal.x;
                        pln1.Point = rNeg.InterSection(valleyEdge * page1.matrix);
                    }
                    else
                    {
                        RayXYZ rPos = new RayXYZ(false, pn2, pln1.Normal);
                        pln2.Normal.x = pln1.Normal.y;
                        pln2.Normal.y = -pln1.Normal.x;
                        pln2.Point = rPos.InterSection(valleyEdge * page1.matrix);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);
                return false;
            }
        }

        /// <summary>
        /// Finds the hip or valley beam whose edge starts at branch1's lower endpoint. That beam
        /// gets a double saw cut, and branch1 gets a birdmouth bounded by the two planes from
        /// GetBranchSawPlanes.
        /// </summary>
        void PlaceBranchSaws(BeamAngleValley branch1, BaseObjectCollList branches2, ref bool bSave)
        {
            try
            {
                if (branch1 == null)
                {
                    return;
                }
                CyRoofEdge branchEdge = (branch1 as BeamAngleValley).roofEdgeReference as CyRoofEdge;
                if ((Vector3)branchEdge == null)
                {
                    return;
                }
                // Eave or flat edges get no branch saw.
                if (branchEdge.IsTyp(eRoofEdgeTyp.eEave | eRoofEdgeTyp.eFlat))
                {
                    return;
                }
                Vector3 pn1 = ((Vector3)branchEdge).Clone() as Vector3;
                Vector3 pn2 = branchEdge.P2.Clone() as Vector3;
                if(pn1.z > pn2.z)
                {
                    Vector3 swap = pn1;
                    pn1 = pn2;
                    pn2 = swap;
                }
                BeamAngleValley cuttingBranch = null;
                // The first beam in branches2 with an edge endpoint within 0.001 of branch1's
                // lower endpoint is chosen; any later matches are ignored.
                foreach (AECNcNodeElement beam in branches2)
                {
                    BeamAngleValley testBranch = beam as BeamAngleValley;
                    if (testBranch != null && testBranch.roofEdgeReference != null)
                    {
                        CyRoofEdge otherEdge = testBranch.roofEdgeReference as CyRoofEdge;
                        if (((Vector3)otherEdge).GetDistanceTo(pn1) < .001 || otherEdge.P2.GetDistanceTo(pn1) < .001)
                        {
                            cuttingBranch = testBranch;
                            break;
                        }
                    }
                }
                if (cuttingBranch == null)
                {
                    return;
                }
                CyRoofEdge cuttingEdge = cuttingBranch.roofEdgeReference as CyRoofEdge;
                // From here pn1 and pn2 hold the cutting branch's edge, again ordered by height.
                pn1 = ((Vector3)cuttingEdge).Clone() as Vector3;
                pn2 = cuttingEdge.P2.Clone() as Vector3;
                if (pn1.z > pn2.z)
                {
                    Vector3 swap = pn1;
                    pn1 = pn2;
                    pn2 = swap;
                }
                PlanePN fierstAngle = new PlanePN();
                PlanePN secondAngle = new PlanePN();
                if (!GetBranchSawPlanes(branch1, cuttingBranch, ref fierstAngle, ref secondAngle))
                {
                    return;
                }

                //compute a double belt cut
                double levelZ = roof.GetLevelZ();
                // The plane points and the upper endpoint are raised by the roof's level height
                // before the cuts are placed.
                fierstAngle.Point.z += levelZ;
                secondAngle.Point.z += levelZ;
                pn2.z += levelZ;

                // The copies get normals flipped to point along the cutting branch's rising
                // direction and go to the birdmouth; the saw takes the unflipped planes. Example:
                // vDir (0.6, 0, 0.8) and normal (-1, 0, 0) give dot -0.6, so the normal becomes
                // (1, 0, 0).
                PlanePN pln1 = fierstAngle.Clone() as PlanePN;
                PlanePN pln2 = secondAngle.Clone() as PlanePN;

                Vector3 vDir = Vector3.Normalize(pn2 - pn1);
                double dot = Vector3.DotProduct(vDir, pln1.Normal);

                if (dot < 0)
                {
                    pln1.Normal *= -1;
                }

                dot = Vector3.DotProduct(vDir, pln2.Normal);
                if (dot < 0)
                {
                    pln2.Normal *= -1;
                }

                CncSaws.CNC_PlaceSaw(cuttingBranch.Bough, pn2, fierstAngle, secondAngle, 0, false);

                ParaBirdmouthEvent para = new ParaBirdmouthEvent(branch1 as AECNcNodeElement, pln1, pln2, null, true);
                para.isAutoCnc = true;
                AECEventArgs birdMouthArgs = new AECEventArgs(para, eAECEventArgsDescription.eRoofStyleCncJointsAutomatic);
                AECEvents.FireOnPlaceCnc(this, birdMouthArgs);
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);
            }
        }

        /// <summary>
        /// Sets the hip and valley references, then splits all hip/valley beams into hips
        /// (eRoofAngle) and the rest. Valley boards join the rest. Hips are placed with the rest as
        /// branch-saw candidates. The rest are placed with no candidate list, so branch saws are
        /// cut only from hips. Beams flagged as removed from CNC are skipped in both passes.
        /// </summary>
        void PlaceHipValleyBirdmouths(BaseObjectCollList cutList)
        {
            try
            {
                AngelAndValleySetReferences();
                BaseObjectCollList children = roof.FindChildren(typeof(BeamAngleValley), true);
                BaseObjectCollList hipList = new BaseObjectCollList();
                BaseObjectCollList cutListValley = new BaseObjectCollList();
                foreach (BeamAngleValley valleyEdge in children)
                {
                    if (valleyEdge.Bough.Typ == eNcBoughTyp.eRoofAngle)
                    {
                        hipList.Add(valleyEdge);
                    }
                    else
                    {
                        cutListValley.Add(valleyEdge);
                    }
                    
                }
                cutListValley.AddRange(roof.FindChildren(typeof(BeamValleyBoard), true));

                foreach (AECNcNodeElement cutter in hipList)
                {
                    if (cutter.IsManuel(ComponentManuelFlags.removed_CNC))
                    {
                        continue;
                    }
                    PlaceHipValleyBirdmouths(cutter, cutList, cutListValley);
                }
                foreach (AECNcNodeElement cutter2 in cutListValley)
                {
                    if (cutter2.IsManuel(ComponentManuelFlags.removed_CNC))
                    {
                        continue;
                    }
                    PlaceHipValleyBirdmouths(cutter2, cutList, null);
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);
            }
        }

        /// <summary>
        /// Drills vertically through a tie piece, its neighbour and the rafter between them.
        /// </summary>
        /// <param name="cutProjection">not used</param>
        /// <param name="diameter">diameter of drill</param>
        /// <param name="node1">tie piece to be drilled</param>
        /// <param name="node2">neighbouring tie piece to be drilled, may be null</param>
        /// <param name="node3">rafter to be drilled</param>
        /// <returns>success state</returns> 
        bool DrillTiePieces(double cutProjection, double diameter, NcNode node1, NcNode node2, NcNode node3)
        {
            try
            {
                // A diameter below 0.001 places nothing.
                if (diameter < .001)
                {
                    return false;
                }
                NcPage page = new NcPage(node1, eRefPageTyp.eRPT_NormalNotRotatedXY_Z, false);
                NcPage page2 = new NcPage(node3, eRefPageTyp.eRPT_NormalNotRotatedXY_Z, false);
                NcPage page3 = null;
                // Both rays run along the middle of each part's width at z 0 of its page. The
                // plumb line between them is the drill axis. Its foot must fall within each ray's
                // length, or no drilling is placed.
                RayXYZ pRay = page.GetRay(page.sizeY * .5, 0);
                RayXYZ kRay = page2.GetRay(page2.sizeY * .5, 0);

                RayXYZ pillar = RayXYZ.GetPlumbLine(pRay, kRay);

                if (pillar == null)
                {
                    return false;
                }

                double lamb = RayXYZ.GetLambdaPlumb(kRay, pillar.Org);
                if (lamb < 0 || lamb > kRay.Dir.Length)
                {
                    return false;
                }

                double lamb2 = RayXYZ.GetLambdaPlumb(pRay, pillar.Org);
                if (lamb2 < 0 || lamb2 > pRay.Dir.Length)
                {
                    return false;
                }

                // A near-zero plumb line means the two rays meet. The tie-piece ray is then moved
                // to the top face (sizeZ) and the plumb line is computed again.
                if (pillar.Dir.Length < .0001)
                {
                    pRay = page.GetRay(page.sizeY * .5, page.sizeZ);
                    pillar = RayXYZ.GetPlumbLine(pRay, kRay);
                    if (pillar == null)
                    {
                        return false;
                    }
                    if (pillar.Dir.Length < .0001)
                    {
                        return false;
                    }
                }

                Vector3 plumbDir = Vector3.Normalize(pillar.Dir);
                // The drill continues only when the direction's z component is within 1e-5 of
                // zero.
                if (Util.Abs(plumbDir.z) > .00001)
                { //Bohren soll vertikal sein
                    return false;
                }

                if (node2 != null)
                {
                    page3 = new NcPage(node2, eRefPageTyp.eRPT_NormalNotRotatedXY_Z, false);
                }
                // Collects where the axis crosses node1's bottom and top faces, and where it
                // crosses the faces of node2 when given, else node3's.
                Vector3[] d1 = new Vector3[4];
                PlanePN onpageOfrafter = page.GetPlaneXY(0);
                PlanePN plane = page.GetPlaneXY(page.sizeZ);
                d1[0] = pillar.InterSection(onpageOfrafter);
                d1[1] = pillar.InterSection(plane);
                if (page3 == null)
                {
                    PlanePN plane3 = page2.GetPlaneXY(0);
                    PlanePN plane4 = page2.GetPlaneXY(page2.sizeZ);
                    d1[2] = pillar.InterSection(plane3);
                    d1[3] = pillar.InterSection(plane4);
                }
                else
                {
                    PlanePN plane3 = page3.GetPlaneXY(0);
                    PlanePN plane4 = page3.GetPlaneXY(page3.sizeZ);
                    d1[2] = pillar.InterSection(plane3);
                    d1[3] = pillar.InterSection(plane4);
                }
                // The smallest and largest positions along the axis give the drill span. Example:
                // positions -0.1, 0.05, 0.2 and 0.3 trim the axis to run from Org - 0.1·dir to Org
                // + 0.3·dir. If either extreme falls outside (-100, 100), the untrimmed plumb line
                // is kept.
                double estimation = 0; double small = 1e+99; double big = -1e+99;
                for (long i = 0L; i < 4L; i += 1L)
                {
                    estimation = RayXYZ.GetLambdaPlumb(pillar, d1[i]);
                    if (estimation < small)
                    {
                        small = estimation;
                    }
                    if (estimation > big)
                    {
                        big = estimation;
                    }
                }

                if (small > -100 && big < 100)
                {
                    pillar = new RayXYZ(true, pillar.Org + plumbDir * small, pillar.Org + plumbDir * big);
                }

                // One event object is fired once per drilled part: rafter page first, then the tie
                // piece, then the neighbour when present. Only ncPage is switched between fires.
                ParaDrillingEvent para = new ParaDrillingEvent(null, pillar, diameter);
                para.isAutoCnc = true;
                AECEventArgs args = new AECEventArgs(para, eAECEventArgsDescription.eRoofStyleCncJointsAutomatic);
                para.ncPage = page2;
                AECEvents.FireOnPlaceCnc(this, args);
                para.ncPage = page;
                AECEvents.FireOnPlaceCnc(this, args);
                if (page3 != null)
                {
                    para.ncPage = page3;
                    AECEvents.FireOnPlaceCnc(this, args);
                }

                return true;
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);
                return false;
            }
        }

        /// <summary>
        /// Reads the tie piece's info from the ray stored in its bough's Tag. For each of the two
        /// clipping planes of its cut info that points to a rafter, it drills through the tie
        /// piece, its neighbour and that rafter. Returns true once the loop runs, even if no
        /// drilling succeeded.
        /// </summary>
        bool DrillTiePieces(BeamTiePiece tie, BaseObjectCollList allConstruct)
        {
            try
            {
                RayXYZ axis = (tie.Bough as NcBaseNode).Tag as RayXYZ;
                if (axis == null)
                {
                    return false;
                }
                RoofStatics.TiePieceInfo tp = axis.Tag as RoofStatics.TiePieceInfo;
                // Compared as object, so any == overload of the type is not used.
                if ((tp as object) == null)
                {
                    return false;
                }
                if (tp.drillRafterPlaced)
                {
                    return false;
                }
                if (tie.IsManuel(ComponentManuelFlags.removed_CNC))
                {
                    return false;
                }

                // The flag is set before the template check, so a tie piece whose template
                // disables rafter drilling is also not looked at again.
                tp.drillRafterPlaced = true;
                if (!tp.tiePieceTemplate.CreateDrillRafter)
                {
                    return false;
                }

                NcTempClippInfo ci = tp.cutInfo;
                if (ci == null)
                {
                    return false;
                }

                NcNode node1 = null;
                NcNode node2 = tp.parentTiePice.Bough;
                NcNode node3 = null;

                if (!constuctAgainList.Contains(tp.parentTiePice))
                {
                    constuctAgainList.Add(tp.parentTiePice);
                }

                // The neighbour is flagged too, so the pair is drilled once, from whichever side
                // comes first. A neighbour removed from CNC stops the drilling, after the parent
                // has already been queued.
                if ((tp.neighBour as object) != null && (tp.neighBour.parentTiePice as object) != null)
                {
                    if (tp.neighBour.parentTiePice.IsManuel(ComponentManuelFlags.removed_CNC))
                    {
                        return false;
                    }
                    node3 = tp.neighBour.parentTiePice.Bough;
                    tp.neighBour.drillRafterPlaced = true;
                    if (!constuctAgainList.Contains(tp.neighBour.parentTiePice))
                    {
                        constuctAgainList.Add(tp.neighBour.parentTiePice);
                    }
                }

                double cutProjection = tp.tiePieceTemplate.CutProjection;
                double drillDiameter = tp.tiePieceTemplate.DrillDiameterRafter;
                for (int i = 0; i < 2; i++)
                {
                    RoofStatics.RafterCutInfo tpn = null;
                    if (i == 0 && ci.mPlane1 != null)
                    {
                        tpn = ci.mPlane1.Tag as RoofStatics.RafterCutInfo;
                    }
                    if (i == 1 && ci.mPlane2 != null)
                    {
                        tpn = ci.mPlane2.Tag as RoofStatics.RafterCutInfo;
                    }
                    // Rafters flagged as removed from CNC are not drilled. A rafter joins
                    // constuctAgainList only when its drilling was placed.
                    if (tpn != null && !tpn.parentBeam.IsManuel(ComponentManuelFlags.removed_CNC))
                    {
                        node1 = tpn.parentBeam.Bough;
                        if (DrillTiePieces(cutProjection, drillDiameter, node2, node3, node1) && !constuctAgainList.Contains(tpn.parentBeam))
                        {
                            constuctAgainList.Add(tpn.parentBeam);
                        }

                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex);
                return false;
            }
        }
    }
}
