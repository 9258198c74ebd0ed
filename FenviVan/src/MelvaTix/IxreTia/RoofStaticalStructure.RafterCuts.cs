/*
 * Places end cuts on the NC nodes of a roof crease's rafters, and builds the rafter rays those
 * cuts rely on. CutRafters walks each edge of a crease and gathers the rafter nodes whose begin or
 * end edge reference matches that edge. It records hip and valley contacts in each ray's
 * RafterCutInfo, then passes the group to CutRafterEnds. CutRafterEnds picks a cutting plane from
 * the edge's TypeID and mostly hands off to PlaceValleySaws; double-roof ridges go to
 * CutDoubleRoofUpperSegments, which pairs rafters with the neighbouring crease's rafters to place
 * ridge lap joints. GetRafterAxisRays, GetRafterRays and GetNotUpperRays turn rafter lists into
 * rays whose origins are projected onto the z = 0 plane.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyMath;
using Brivelin.CyRoof;
using Brivelin.CyNcStruct;
using Brivelin.CyCore.Collections;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.GeoTools;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MiviLio.NcStruct.CAM.HouseLapJoints;
using Brivelin.CyNcStruct.Lib3D;
using CyMath = Brivelin.CyMath;

namespace FenviVan.MelvaTix.IxreTia
{
    public partial class RoofStaticalStructure
    {
        /// <summary>
        /// cut a double roof upper segments
        /// </summary>
        private void CutDoubleRoofUpperSegments(Crease crease, CyRoofEdge edge, Brivelin.CyNcStruct.NcBaseObjCollection beamNodes, double offset)
        {
            try
            {
                // A separate copy is needed because nodes that get a ridge lap are removed from it
                // while beamNodes itself is being enumerated; whatever remains gets an ordinary
                // saw cut at the end.
                Brivelin.CyNcStruct.NcBaseObjCollection restBeamNodes = new NcBaseObjCollection();
                foreach (NcBaseObj beamNode in beamNodes)
                {
                    restBeamNodes.Add(beamNode);
                }

                Brivelin.CyRoof.CyRoofEdgeInfo ridgeInfo = edge.Info;
                Brivelin.CyRoof.CyRoofSurface surface = ridgeInfo.NeighbourSurface;
                // Without a neighbouring surface there is nothing to pair against, so the method
                // returns without placing any cut, not even the fallback saws.
                if (surface == null) return;
                // Never reassigned here, so the fallback saws below always receive a length of 0.
                double dLength = 0;

                Crease neighbourCrease = surface.Crease.CreaseDataReference as Crease;
                MelvaTix.Elements.Roof.BaseRoofShape bRoof = roof as BaseRoofShape;
                MelvaTix.Elements.Roof.BaseRoofCrease bCrease = bRoof.FindRoofCrease(crease.BaseObjectReference);
                MelvaTix.Elements.Roof.BaseRoofCrease bCrease1 = bRoof.FindRoofCrease(neighbourCrease.BaseObjectReference);

                // The cut plane is the neighbouring roof surface: its first polygon point and its
                // normal, raised by offset in z.
                CyMath.Vector3 norm = new CyMath.Vector3(ridgeInfo.NeighbourSurface.GetPolygonPlane().Normal);
                CyMath.Vector3 pos = new CyMath.Vector3(ridgeInfo.NeighbourSurface.Points[0]);
                PlanePN plane = new PlanePN(pos, norm);
                plane.Point.z = plane.Point.z + offset;

                // Both angles are converted from radians to degrees for the lap parameters, e.g. a
                // pitch of 0.7854 rad gives 45. angle2N is the slope of the neighbouring surface
                // taken from its normal.
                double angle1N = crease.Pitch * 180 / System.Math.PI;
                double angle2N = GeoMath.GetAngleToXYPlaneFromNormalVector(plane.Normal) * 180 / System.Math.PI;

                Brivelin.CyNcStruct.Lib3D.RayXYZArray rays = new RayXYZArray();
                // A working pool of the neighbour crease's rafter rays; a ray is removed once it
                // is matched, so each neighbouring rafter pairs with at most one rafter of this
                // crease.
                rays.Rays.AddRange(bCrease1.rafterRays.Rays);
                

                
                
                
                
                // Distance tolerance for deciding that a neighbouring ray lies in the same
                // vertical plane as this rafter.
                double distTol = 0.001;
                double distance;
                foreach (Brivelin.CyNcStruct.NcNode bo in beamNodes)
                {


                    try
                    {

                        RayXYZ ray0 = bo.Tag as RayXYZ;
                        RayXYZ ray = null;
                        // Vertical plane containing ray0: its normal is the ray direction rotated
                        // 90° in XY with z dropped. For a direction (3, 4, z) the normal is (-0.8,
                        // 0.6, 0).
                        PlanePN plane1 = new PlanePN(ray0.Org.Clone() as CyMath.Vector3, CyMath.Vector3.Normalize(new CyMath.Vector3(-ray0.Dir.y, ray0.Dir.x, 0.0)));

                        foreach (RayXYZ ray01 in rays.Rays)
                        {
                            distance = plane1.DistanceToPointAbs(ray01.Org);
                            // Both origin and end must lie within tolerance, so the matched ray
                            // runs inside the plane rather than just crossing it; that is the
                            // opposite rafter.
                            if (distance < distTol)
                            {
                                distance = plane1.DistanceToPointAbs(ray01.End);
                                if (distance < distTol)
                                {
                                    ray = ray01;
                                    // Removing from the list inside the foreach is only valid
                                    // because the loop breaks immediately afterwards.
                                    rays.Rays.Remove(ray01);
                                    break;
                                }
                            }
                        }

                        // Unpaired rafters stay in restBeamNodes and are cut by the fallback saw.
                        if (ray == null) continue;
                        // Intersects ray0 with a plane built from pos and norm, then raises the
                        // hit point by offset so it matches the raised cut plane.
                        CyMath.Vector3 hitPoint = ray0.InterSection(new PlanePN(pos, norm));
                        hitPoint.z = hitPoint.z + offset;

                        
                          
                        

                        // Asks the node to compute a saw cut against the raised neighbour plane.
                        // Its local position and side (RL) supply the lap's length and location.
                        Brivelin.CyNcStruct.CAM.CncSaws.ParaBaseSaw para0 = bo.NcnParaBothCut(hitPoint, plane, null, 0.0, Brivelin.CyNcStruct.CAM.CncSaws.eVCutTyp.eV_Auto) as Brivelin.CyNcStruct.CAM.CncSaws.ParaBaseSaw;
                        if (para0 == null) continue;
                         
                        RoofStatics.RafterCutInfo rInfo0 = ray0.Tag as RoofStatics.RafterCutInfo;
                        BeamRafter rafter0 = rInfo0.parentBeam as BeamRafter;
                        RoofStatics.RafterCutInfo rInfo1 = ray.Tag as RoofStatics.RafterCutInfo;
                        BeamRafter rafter1 = rInfo1.parentBeam as BeamRafter;
                        ParaRidgeLap para = new ParaRidgeLap();
                        para.Length = para0.locPt.x;
                        // The lap's house length is the height of the opposite rafter, so the
                        // notch matches the beam it meets.
                        para.dHouseLength = rafter1.NcBeamProperties.Height;
                        para.dBevel = angle1N;
                        para.dOppPitch = angle2N;
                        para.dBackCut = crease.RafterRidgeCutProjection;
                        para.dDrillDia = 0;
                        para.iLocation = para0.RL;
                        para.refPage = eRefPageTyp.eTop;
                        // Only a successfully placed operation removes the node from the fallback
                        // set; a null result leaves it for a normal saw cut.
                        NcNode nod = bo.CNC_PlaceMachineOperation(para.New_CNC(), para.locPt);
                        if (nod != null)
                        {
                            restBeamNodes.Remove(bo);
                        }
                    }
                    catch
                    {
                        // Any failure for one node, such as a Tag that is not a RayXYZ or missing
                        // RafterCutInfo, skips only that node, which then stays in the fallback
                        // set.
                        Trace.WriteLine("no rafter info !");
                    }
                }

                // cut on valleys and hips , and rest components will be cut normally 
                PlaceValleySaws(edge, restBeamNodes, plane, null, dLength, 0.0);
                
            }
            catch (Exception e)
            {
                Brivelin.PrilaZo.Logging.Log(this, e);
            }
        }


        /// <summary>
        ///  cut rafter ends on specific roof edges 
        /// </summary>
        private bool CutRafterEnds(Crease crease, CyRoofEdge edge, Brivelin.CyNcStruct.NcBaseObjCollection beamNodes, double offset, bool onlyUpperPartOnDoubleRoof)
        {
            try
            {
                // An empty group counts as success; a missing edge Info is reported as failure.
                if (beamNodes.Count < 1) return true;

                CyRoofEdgeInfo ridgeInfo = edge.Info;
                if (ridgeInfo == null) return false;
                RayXYZ ray;
                NcNodeEdgeRefs info;

                // The edge's TypeID picks how the cutting plane is built. The case comments give
                // ridge and bevel meanings, and CutRafters treats 6 and 7 as hips and 8 and 9 as
                // valleys.
                switch (ridgeInfo.TypeID)
                {
                    case 1: // ridges to the bevel roofs
                        ray = null;
                        info = null;
                        Vector3 rafterBottomDir = null;
                        Vector3 rafterSideDir = null;
                        Vector3 baseDir = null;
                        double dLength = 0;

                       

                        if (crease.GetRafterHeadPlaneDirs(ref rafterBottomDir, ref rafterSideDir, ref baseDir))
                        {
                            // Both paths leave movement at 0, so the plane below passes through
                            // the hit point itself.
                            double movement = 0;

                            if (crease.Rafter.CutType1 == eRafterCutType.eFullRoofProfile)
                            {
                                movement = 0;
                            }

                            foreach (NcNode nn in beamNodes)
                            {
                                if (NcNodeEdgeRefs.FromNode(nn, out ray, out info))
                                {

                                    CyMath.Vector3 vMovedHitPoints = null;
                                    CyMath.Vector3 vHitPoints = null;
                                    // Decides which end of the rafter this edge cuts: the origin
                                    // side or the end side of its axis ray. Rafters not attached
                                    // to the edge by either end are skipped.
                                    if (edge as CyMath.Vector3 == info.mEdgeOnBegin as CyMath.Vector3)
                                    {
                                        // The reference point lies 10 units outside the rafter,
                                        // beyond the origin, opposite to the ray direction. At the
                                        // end side it lies 10 units past the ray end.
                                        vMovedHitPoints = new CyMath.Vector3(ray.Org - Vector3.Normalize(ray.Dir) * 10);
                                        vHitPoints = new CyMath.Vector3(ray.Org);
                                    }
                                    else if (edge as CyMath.Vector3 == info.mEdgeOnEnd as CyMath.Vector3)
                                    {
                                        vMovedHitPoints = new CyMath.Vector3(ray.Org + ray.Dir + Vector3.Normalize(ray.Dir) * 10);
                                        vHitPoints = ray.Org + ray.Dir;
                                    }
                                    else
                                        continue;

                                    PlanePN plane = null;
                                    PlanePN baseplane = null;

                                    // Upper parts on a double roof use the crease's double-roof
                                    // cut normal and the double-roof cut projection as saw length.
                                    // Otherwise the plane follows the rafter bottom direction with
                                    // length 0.
                                    if (onlyUpperPartOnDoubleRoof)
                                    {
                                        plane = new PlanePN(vHitPoints, crease.GetRafterDoubleRoofCut());
                                        // The plane point and the reference point are both raised
                                        // by offset, which CutRafters passes as the roof level Z.
                                        plane.Point.z = plane.Point.z + offset;
                                        vMovedHitPoints.z = vMovedHitPoints.z + offset;

                                        // Because onlyUpperPartOnDoubleRoof is fixed for the call,
                                        // dLength is either this projection for every node or 0
                                        // for every node.
                                        dLength = crease.DoubleRoofCutProjection;
                                    }
                                    else
                                    {
                                        plane = new PlanePN(vHitPoints - rafterBottomDir * movement, rafterBottomDir);
                                        plane.Point.z = plane.Point.z + offset;
                                        vMovedHitPoints.z = vMovedHitPoints.z + offset;
                                        // An optional second plane through the side-offset point,
                                        // built only when a base direction was returned.
                                        if (baseDir as CyMath.Vector3 != null)
                                        {
                                            baseplane = new PlanePN(plane.Point + rafterSideDir, baseDir);
                                        }
                                    }

                                    Brivelin.CyNcStruct.CAM.CncSaws.CNC_PlaceSaw(nn as NcNode, vMovedHitPoints, plane, baseplane, dLength, false);
                                }
                            }
                        }
                        break;
                    case 5:
                    case 10:

                        CyRoofSurface adjacentSurface = ridgeInfo.NeighbourSurface;
                        if (adjacentSurface == null) return true;
                        double roofHeight = 0;
                        CyRoofCreaseBase neighbourCrease = adjacentSurface.Crease;
                        // roofHeight, used as the saw length, stays 0 unless one of these
                        // conditions sets it.
                        if (neighbourCrease != null && crease.CreaseReference != null)
                        {
                            // Uses this crease's rafter height when the neighbour sits higher in y
                            // and is steeper, or lower in y and flatter.
                            if (neighbourCrease.Pos.y > crease.CreaseReference.Pos.y && neighbourCrease.Pitch > crease.CreaseReference.Pitch)
                            {
                                roofHeight = crease.Rafter.Height;
                            }
                            if (neighbourCrease.Pos.y < crease.CreaseReference.Pos.y && neighbourCrease.Pitch < crease.CreaseReference.Pitch)
                            {
                                roofHeight = crease.Rafter.Height;
                            }

                            // Dormer shed creases override this with the neighbouring crease's
                            // rafter height. The rule applies whether the neighbour or this crease
                            // is the dormer shed, and the later check wins.
                            if (neighbourCrease is CyDormerCreaseShed && neighbourCrease.CreaseDataReference != null)
                            {
                                Brivelin.CyAEC.Elements.Roof.RoofCrease rc = neighbourCrease.CreaseDataReference as Brivelin.CyAEC.Elements.Roof.RoofCrease;
                                roofHeight = rc.Rafter.Height;
                            }
                            if (crease.CreaseReference is CyDormerCreaseShed)
                            {
                                Brivelin.CyAEC.Elements.Roof.RoofCrease rc = neighbourCrease.CreaseDataReference as Brivelin.CyAEC.Elements.Roof.RoofCrease;
                                roofHeight = rc.Rafter.Height;
                            }
                        }
                        // The rafters are cut against the adjacent surface's plane: its first
                        // point and its polygon normal.
                        PlanePN newPlane = new PlanePN(adjacentSurface.Points[0].Clone() as CyMath.Vector3, adjacentSurface.GetPolygonPlane().Normal, null);
                        PlaceValleySaws(edge, beamNodes, newPlane, null, roofHeight, offset);
                        break;

                    case 2:
                        CyMath.Vector3 edgeDir2 = new CyMath.Vector3(edge.P2 - edge);
                        PlanePN basePlane2 = null;
                        // Saw length for a simple ridge comes from the parent section's ridge cut
                        // projection.
                        double bOffset = crease.ParentSection.RafterRidgeCutProjection;
                        if (crease.RafterRidgeType == eRafterRidgeType.eSimple)
                        {
                            // Vertical plane through the edge's start point, with the edge
                            // direction rotated 90° in XY as its normal.
                            basePlane2 = new PlanePN(new Vector3(edge), Vector3.Normalize(new Vector3(-edgeDir2.y, edgeDir2.x, 0)));
                            PlaceValleySaws(edge, beamNodes, basePlane2, null, bOffset, offset);
                        }
                        else if (crease.RafterRidgeType == eRafterRidgeType.eDouble)
                        {
                            // Double ridges delegate entirely, so no saw is placed here. Other
                            // ridge types fall through to the break without any cut.
                            CutDoubleRoofUpperSegments(crease, edge, beamNodes, offset);
                        }
                        break;
                    case 3: // ridge
                        CyMath.Vector3 edgeDir = new CyMath.Vector3(edge.P2 - edge);
                        // Same vertical plane through the edge as for case 2, but with zero saw
                        // length.
                        PlanePN basePlane = new PlanePN(new Vector3(edge), Vector3.Normalize(new Vector3(-edgeDir.y, edgeDir.x, 0)));

                        PlaceValleySaws(edge, beamNodes, basePlane, null, 0, offset);
                        break;
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                        CyMath.Vector3 normal;
                        // If a beam is placed on this edge, the cut follows a face of that beam.
                        // Otherwise a vertical plane through the edge is used.
                        Brivelin.CyNcStruct.NcNode beam = GetEdgeNcNode(edge);

                        if (beam != null)
                        {
                            normal = CyMath.Vector3.Normalize(edge.P2 - edge);
                            PlanePN p1 = null;
                            switch (beam.Typ)
                            {
                                case 10021:
                                    // Type 10021 cuts against the XY plane of the beam's bottom
                                    // page, at that page's full Z size.
                                    eRefPageTyp page1 = Brivelin.CyNcStruct.CAM.NcPage.GetBottomPage(beam);
                                    Brivelin.CyNcStruct.CAM.NcPage npage = new Brivelin.CyNcStruct.CAM.NcPage(beam, Brivelin.CyNcStruct.CAM.NcPage.Page(((int)page1)), false);
                                    p1 = npage.GetPlaneXY(npage.sizeZ);
                                    break;
                                // Type 10024 builds no plane, so these rafters get no cut on this
                                // edge.
                                case 10024:
                                    break;
                                default:
                                    Brivelin.CyNcStruct.CAM.NcPage gablePage = new Brivelin.CyNcStruct.CAM.NcPage(beam, eRefPageTyp.eGable, true);
                                    Vector3 norm = beam.Matrix.MultNormalNotNormalize(new Vector3(1, 0, 0));
                                    // Only the first rafter's x axis decides which side of the
                                    // gable page is used, and the whole group shares that choice.
                                    NcNode node = beamNodes[0] as NcNode;

                                    Vector3 otherNorm = node.Matrix.MultNormalNotNormalize(new Vector3(1, 0, 0));
                                    double height1 = 0;
                                    // The rafter's x axis expressed in the gable page's local
                                    // frame; the sign of its y component picks a face at half the
                                    // page's Y size.
                                    Vector3 localNorm = gablePage.matrixInvers.MultNormalNotNormalize(otherNorm);

                                    // Type 10020 takes the negative half-size when local y is
                                    // negative; other types take it when local y is positive.
                                    if ((beam.Typ == 10020 && localNorm.y < 0) || ((beam.Typ != 10020 && localNorm.y > 0)))
                                    {
                                        height1 = -0.5 * gablePage.sizeY;
                                    }
                                    else
                                    {
                                        height1 = 0.5 * gablePage.sizeY;
                                    }
                                    // A rafter axis pointing downward flips the chosen side.
                                    if (otherNorm.z < -0.001)
                                    {
                                        height1 = height1 * -1;
                                    }

                                    p1 = gablePage.GetPlaneXZ(height1);
                                    break;
                            }
                            if (p1 != null)
                            {
                                // The plane from the beam's page is lowered by the roof level Z
                                // before PlaceValleySaws also receives offset.
                                p1.Point.z -= roof.GetLevelZ();
                                PlaceValleySaws(edge, beamNodes, p1, null, 0.0, offset);
                            }
                        }
                        else
                        {
                            CyMath.Vector3 edgeDir3 = new CyMath.Vector3(edge.P2 - edge);
                            PlanePN basePlane3 = new PlanePN(new Vector3(edge), Vector3.Normalize(new Vector3(-edgeDir3.y, edgeDir3.x, 0)));
                            PlaceValleySaws(edge, beamNodes, basePlane3, null, 0.0, offset);
                        }
                        break;
                    case 12:
                        Matrix34 matx = crease.GetMatrix();
                        // The roof plane normal is the crease matrix applied to the z axis.
                        // Crossing the edge direction with it gives a plane that contains the edge
                        // and stands perpendicular to the roof surface.
                        Vector3 vRoofPlaneNorm = matx.MultNormalNotNormalize(new CyMath.Vector3(0, 0, 1));
                        Vector3 edgedir = CyMath.Vector3.Normalize(edge.P2 - edge);
                        Vector3 cuttingPlaneNorm = CyMath.Vector3.CrossProduct(edgedir, vRoofPlaneNorm);
                        // A near-zero cross product means the edge runs along the roof normal, so
                        // no plane is defined and no cut is placed.
                        if (cuttingPlaneNorm.Length > 0.00001)
                        {
                            PlanePN basePlane4 = new PlanePN(new Vector3(edge), cuttingPlaneNorm);
                            PlaceValleySaws(edge, beamNodes, basePlane4, null, 0.0, offset);
                        }
                        break;
                    default:
                        CyMath.Vector3 eDir = new CyMath.Vector3(edge.P2 - edge);
                        PlanePN basePlane1 = new PlanePN(new Vector3(edge), Vector3.Normalize(new Vector3(-eDir.y, eDir.x, 0)));
                        PlaceValleySaws(edge, beamNodes, basePlane1, null, 0.0, offset);
                        break;
                }
                // Returns true even when a branch placed no cut; only an exception gives false.
                return true;
            }
            catch (Exception e)
            {
                Brivelin.PrilaZo.Logging.Log(this, e);
                return false;
            }
        }




        /// <summary>
        /// Builds one horizontal unit-direction ray per rafter, tagged with a RafterCutInfo that
        /// points back to the rafter. Every entry must be a BeamRafter, or the cast throws.
        /// </summary>
        internal Brivelin.CyNcStruct.Lib3D.RayXYZArray GetRafterAxisRays(MelvaTix.Elements.Roof.BaseRoofCrease bCrease, Brivelin.CyCore.Collections.BaseObjectCollList baseObjectCollList)
        {
            Brivelin.CyNcStruct.Lib3D.RayXYZArray foundBeamRays = new RayXYZArray();

            if (baseObjectCollList == null) return foundBeamRays;
            if (baseObjectCollList.Count < 1) return foundBeamRays;

            // The crease matrices are built on demand, because inverseGlobalMatrix is needed
            // below.
            if (bCrease.globalMatrix == null)
            {
                bCrease.UpdateMatrices();
            }
           
            PlanePN xyPlane = new PlanePN(new Vector3(), new Vector3(0, 0, 1));
            Vector3 axis = new Vector3(1, 0, 0);
            foreach (Brivelin.CyCore.IBaseObject bo in baseObjectCollList)
            {
                BeamRafter br = (BeamRafter)bo;
                RoofStatics.RafterCutInfo rinfo = new RoofStatics.RafterCutInfo();
                rinfo.parentBeam = br;

                // Combines the rafter's global matrix with the crease's inverse global matrix; the
                // ray takes its origin and axes from the result.
                Matrix34 matGolabal = (br.Bough as NcBaseObj).ComputeGlobalMatrix() * bCrease.inverseGlobalMatrix;
                RayXYZ ray = new RayXYZ(false, matGolabal.Origin, matGolabal.MultNormalNotNormalize(axis), rinfo);
                // Dropping z and normalising gives the rafter's direction in plan as a unit
                // vector.
                ray.Dir.z = 0;
                ray.Dir.Normalize();
                // An origin above or below z = 0 is moved onto that plane along the rafter's own
                // local z axis. If that axis gives no intersection, the origin is kept.
                if (Util.Abs(ray.Org.z) > 0.00001)
                {
                    Vector3 dir2 = matGolabal.MultNormalNotNormalize(new Vector3(0, 0, 1));
                    Vector3 hitPoint = xyPlane.Intersection(ray.Org, ray.Org + dir2);
                    if (hitPoint as CyMath.Vector3 != null)
                    {
                        ray.Org.CopyValuesFrom(hitPoint);
                    }
                }
                foundBeamRays.Add(ray);
            }
            return foundBeamRays;
        }

        /// <summary>
        /// Like GetRafterAxisRays, but the direction keeps the rafter's length and slope, so the
        /// ray runs from one end of the rafter to the other.
        /// </summary>
        internal Brivelin.CyNcStruct.Lib3D.RayXYZArray GetRafterRays(MelvaTix.Elements.Roof.BaseRoofCrease bCrease, Brivelin.CyCore.Collections.BaseObjectCollList baseObjectCollList)
        {
            Brivelin.CyNcStruct.Lib3D.RayXYZArray foundBeamRays = new RayXYZArray();

            if (baseObjectCollList == null) return foundBeamRays;
            if (baseObjectCollList.Count < 1) return foundBeamRays;

            if (bCrease.globalMatrix == null)
            {
                bCrease.UpdateMatrices();
            }
            PlanePN xyPlane = new PlanePN(new Vector3(), new Vector3(0, 0, 1));
            foreach (Brivelin.CyCore.IBaseObject bo in baseObjectCollList)
            {
                BeamRafter br = (BeamRafter)bo;
                RoofStatics.RafterCutInfo rinfo = new RoofStatics.RafterCutInfo();
                rinfo.parentBeam = br;

                Matrix34 matGolabal = (br.Bough as NcBaseObj).ComputeGlobalMatrix() * bCrease.inverseGlobalMatrix;
                // The first parameter of the rafter is used as the ray length, clamped to at least
                // 0.001. For example, 4000 gives an axis of (4000, 0, 0) before transformation.
                double lenght = Brivelin.CyMath.Util.Max((br.Bough as NcBaseObj).Parameter[0].mVal.dVal, 0.001);
                Vector3 axis = new Vector3(lenght, 0.0, 0.0);
                RayXYZ ray = new RayXYZ(false, matGolabal.Origin, matGolabal.MultNormalNotNormalize(axis), rinfo);


                if (Util.Abs(ray.Org.z) > 0.00001)
                {
                    Vector3 dir2 = matGolabal.MultNormalNotNormalize(new Vector3(0, 0, 1));
                    Vector3 hitPoint = xyPlane.Intersection(ray.Org, ray.Org + dir2);
                    if (hitPoint as CyMath.Vector3 != null)
                    {
                        ray.Org.CopyValuesFrom(hitPoint);
                    }
                }
                // A sloped ray also has its end point projected onto z = 0 along the local z axis.
                // The direction is then reset so the ray spans both projected points.
                if (Util.Abs(ray.Dir.z) > 0.00001)
                {
                    Vector3 dir2 = matGolabal.MultNormalNotNormalize(new Vector3(0, 0, 1));
                    Vector3 end = ray.End;
                    Vector3 hitPoint = xyPlane.Intersection(end, end + dir2);
                    if (hitPoint as CyMath.Vector3 != null)
                    {
                        ray.Dir = hitPoint - ray.Org;
                    }

                }
                foundBeamRays.Add(ray);
            }
            return foundBeamRays;
        }


        /// <summary>
        /// Picks rafters from notUpperList that neither match a ray of verticalList nor share a
        /// parent beam with a rafter already chosen, and builds rafter axes for them with
        /// verticalRays.
        /// </summary>
        internal Brivelin.CyNcStruct.Lib3D.RayXYZArray GetNotUpperRays(MelvaTix.Elements.Roof.BaseRoofCrease crease, Brivelin.CyCore.Collections.BaseObjectCollList verticalList, Brivelin.CyCore.Collections.BaseObjectCollList notUpperList, Brivelin.CyNcStruct.Lib3D.RayXYZArray verticalRays)
        {
            // Refreshes the crease matrices and surfaces before the rays are computed against
            // them.
            crease.UpdateMatrices();
            crease.CollectSurfaces();

            Brivelin.CyCore.Collections.BaseObjectCollList baseObjectCollList = new BaseObjectCollList();
            RayXYZArray upperRays = GetRafterRays(crease, verticalList);
            RayXYZArray lowerRays = GetRafterRays(crease, notUpperList);


            Matrix34 matOrg = crease.CreaseProperties.Data.GetMatrix();


            RayXYZArray notUpRays = new Brivelin.CyNcStruct.Lib3D.RayXYZArray();
            foreach (RayXYZ ray in lowerRays.Rays)
            {
                // Skips lower rays that FindRay locates among the upper rays or among the rays
                // already collected.
                if (null != FindRay(ray as RayXYZ, upperRays) || (null != FindRay(ray as RayXYZ, notUpRays)))
                {
                    continue;
                }

                bool isOK = false;
                RoofStatics.RafterCutInfo frontRinfo = ray.Tag as RoofStatics.RafterCutInfo;
                foreach (RayXYZ ray2 in notUpRays.Rays)
                {
                    RoofStatics.RafterCutInfo backRayInfo = ray2.Tag as RoofStatics.RafterCutInfo;
                    // Rays without a parent beam are never treated as duplicates, so each of them
                    // is added.
                    if (frontRinfo.parentBeam != null)
                    {
                        if (frontRinfo.parentBeam.Equals(backRayInfo.parentBeam))
                        {
                            isOK = true;
                            break;
                        }
                    }
                }
                if (!isOK)
                {
                    notUpRays.Add(ray);
                }
            }
            foreach (RayXYZ ray in notUpRays.Rays)
            {
                RoofStatics.RafterCutInfo rInfo = ray.Tag as RoofStatics.RafterCutInfo;
                baseObjectCollList.Add(rInfo.parentBeam);
            }
            // Axes are built from the parent beams of the kept rays, not from the rays themselves.
            return CreateRafterAxis(crease, baseObjectCollList, null, null, verticalRays);
        }





        public void CutRafters(FenviVan.MelvaTix.Elements.Roof.BaseRoofCrease creaseElement)
        {
            try
            {
                bool onlyUpperPartOnDoubleRoof = false;
                // Only a crease that has a double roof but is not itself the double crease cuts
                // just the upper part.
                if (creaseElement.CreaseProperties.Data.WithDoubleRoof && !(creaseElement is BaseRoofDoubleCrease))
                {
                    onlyUpperPartOnDoubleRoof = true;
                }

                if (creaseElement.CreaseProperties.Data.IsVerge) return;

                // The roof level Z is passed as the offset that raises every cutting plane in
                // CutRafterEnds.
                double dLevelZ = roof.GetLevelZ();
                RayXYZArray xyzA = creaseElement.rafterRays;
                if (xyzA == null || xyzA.Count < 1) return;
                // Each returned ray carries one edge of the crease in its Tag.
                RayXYZArray completeCut = creaseElement.GetEdges(true);

                foreach (RayXYZ ray1 in completeCut.Rays)
                {
                    Brivelin.CyRoof.CyRoofEdge edge = ray1.Tag as Brivelin.CyRoof.CyRoofEdge;
                    Brivelin.CyNcStruct.NcBaseObjCollection collection1 = new Brivelin.CyNcStruct.NcBaseObjCollection();
                    foreach (RayXYZ ray in xyzA.Rays)
                    {
                        NcNodeEdgeRefs gInfo = NcNodeEdgeRefs.FromAxis(ray);
                        if (gInfo == null) continue;

                        // A rafter joins this edge's group when the edge matches either its begin
                        // or its end edge reference. A rafter can join several groups, one for
                        // each of its ends.
                        if (edge as Brivelin.CyMath.Vector3 == gInfo.mEdgeOnBegin as Brivelin.CyMath.Vector3 || edge as CyMath.Vector3 == gInfo.mEdgeOnEnd as CyMath.Vector3)
                        {
                            RoofStatics.RafterCutInfo rInfo = ray.Tag as RoofStatics.RafterCutInfo;
                            collection1.Add(rInfo.ncNode);
                            if (edge.Info != null)
                            {
                                switch (edge.Info.TypeID)
                                {
                                    case 6:
                                    case 7:
                                        // Hip and valley flags add up over all edges, so a rafter
                                        // touching both kinds ends with both set.
                                        rInfo.isCutedOnHipEdge = true;
                                        break;
                                    case 8:
                                    case 9:
                                        rInfo.isCutedOnValleyEdge = true;
                                        break;
                                }
                            }                        
                        }
                    }
                    // The boolean result is not checked; a failed edge does not stop the remaining
                    // edges.
                    CutRafterEnds(creaseElement.CreaseProperties.Data, edge, collection1, dLevelZ, onlyUpperPartOnDoubleRoof);
                }
                // The renaming runs only after every edge is processed, because the flags are
                // complete only then.
                foreach (RayXYZ ray in xyzA.Rays)
                {
                    RoofStatics.RafterCutInfo rinfo = ray.Tag as RoofStatics.RafterCutInfo;
                    
                    
                    if (rinfo != null && rinfo.parentBeam!=null)
                    {
                        // Both flags give the double name, hip alone gives the purlin name and
                        // valley alone gives the jack rafter name. Rafters with neither flag keep
                        // their name.
                        if (rinfo.isCutedOnHipEdge && rinfo.isCutedOnValleyEdge)
                        {
                            (rinfo.parentBeam.Bough as NcBaseObj).Name = purlinDoubleStr;
                        }
                        else if (rinfo.isCutedOnHipEdge && !rinfo.isCutedOnValleyEdge)
                        {
                            (rinfo.parentBeam.Bough as NcBaseObj).Name = purlinStr;
                        }
                        else if (!rinfo.isCutedOnHipEdge && rinfo.isCutedOnValleyEdge)
                        {
                            (rinfo.parentBeam.Bough as NcBaseObj).Name = jackrafterStr;
                        }
                        // Each rafter's solid is rebuilt after all its cuts are placed.
                        rinfo.parentBeam.ConstructSolidGeometry();
                    }
                   
                }
            }
            catch (Exception e)
            {
                Brivelin.PrilaZo.Logging.Log(this, e);
            }
        }



    }
}
