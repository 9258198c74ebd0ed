/*
 * Builds rafter and tie-piece axes for a roof's statical structure as arrays of rays, then turns
 * them into nodes and beams. CreateRafterAxis collects candidate rays, removes duplicates and
 * inter-rafters, sorts them by x and hands them to CreateBeamsFromAxis. That method clips the rays
 * to each cross surface, moves them into crease coordinates, creates the nodes, and LevelBeams
 * then raises those nodes by the roof level. Bud rafters go through ProjectBudAxis and
 * CreateBudRafterArea, and CreateRaftersToCopy maps one surface's rafters onto another. The rays
 * share state through their RafterCutInfo tags, so a tag must be set before a later step casts it
 * and reads parentBeam or ncNode.
 */
namespace FenviVan.MelvaTix.IxreTia
{
    using Brivelin.CyAEC.Collections;
    using Brivelin.CyAEC.Elements;
    using Brivelin.CyAEC.Elements.Roof;
    using Brivelin.CyCore;
    using Brivelin.CyCore.Collections;
    using Brivelin.CyMath;
    using Brivelin.CyMath.Collections;
    using Brivelin.CyMath.Geo3D;
    using Brivelin.CyNcStruct;
    using Brivelin.CyNcStruct.Lib3D;
    using Brivelin.CyRoof;
    using FenviVan.MelvaTix.Elements.Beams;
    using FenviVan.MelvaTix.Elements.Common;
    using FenviVan.MelvaTix.Elements.Roof;
    using FenviVan.MelvaTix.GeoTools;
    using System;

    public partial class RoofStaticalStructure
    {
        /// <summary>
        /// Create beams starting from axis for rafters which are parallel to the axis.
        /// </summary>
        internal RayXYZArray CreateBeamsFromAxis(BaseRoofCrease crease,
                                RayXYZArray axis,
                                RayXYZArray interRafters,
                                Poly3List crossList,
                                bool cutRafters)
        {
            // Any exception is logged and turns into a null result, so callers treat null as
            // meaning that no beams were created.
            try
            {
                // The crease matrix is applied to every clipped ray below, so the rays that come
                // back are in the crease's coordinate system and not in the input one.
                Matrix34 crossMatrix = crease.CreaseProperties.Data.GetMatrix();
                // An empty cross-surface list returns null at once. The input axis is only ever
                // used after it has been clipped against these surfaces.
                if (crossList.Count > 0)
                {
                    RayXYZArray newAxis = new RayXYZArray();
                    for (IPoly3Enumerator enu_surface = crossList.GetEnumerator(); enu_surface.MoveNext(); )
                    {
                        CyRoofSurface surface = enu_surface.Current as CyRoofSurface;
                        // Each surface clips the full input axis on its own. A ray that spans
                        // several cross surfaces can therefore yield one piece per surface, and a
                        // null result skips that surface.
                        RayXYZArray axis2 = crease.ClipAxes(axis, surface);
                        if (axis2 == null)
                            continue;
                        foreach (RayXYZ item in axis2.Rays)
                        {
                            // Skip interRafters in the surface
                            if (FindRay(item, interRafters, true, 0.005) != null)
                                continue;
                            // Each surviving piece gets a fresh RafterCutInfo, so pieces cut from
                            // one source ray never share state. Only parentBeam is copied over,
                            // and parentSurface records which cross surface produced the piece.
                            // The source tag must be a RafterCutInfo; otherwise reading parentBeam
                            // throws and the whole call returns null.
                            RayXYZ newItem = RayXYZ.TransCoordinates(item, crossMatrix);
                            RoofStatics.RafterCutInfo tag = item.Tag as RoofStatics.RafterCutInfo;
                            RoofStatics.RafterCutInfo newTag = new RoofStatics.RafterCutInfo();
                            newTag.parentBeam = tag.parentBeam;
                            newTag.parentSurface = surface;
                            newItem.Tag = newTag;
                            newAxis.Add(newItem);
                        }
                    }
                    // From this point on the method works only on the clipped and transformed
                    // rays.
                    axis = newAxis;
                }
                else
                    return null;
                // If every ray was clipped away or filtered out as an inter-rafter, no beams are
                // built.
                if (axis.Rays.Count < 1)
                    return null;
                if (cutRafters)
                {
                    // Edges are looked up on the crease's own roof surfaces, not on the cross
                    // list. Each ray's start (Org) and far point (Org + Dir) are matched against
                    // edges with a 0.001 tolerance. When rays match edges on more than one
                    // surface, the last surface checked overwrites axisEdgeRefs.
                    for (IPoly3Enumerator enu_surface = crease.RoofSurfaces.GetEnumerator(); enu_surface.MoveNext(); )
                    {
                        CyRoofSurface surface = enu_surface.Current as CyRoofSurface;
                        foreach (RayXYZ item in axis.Rays)
                        {
                            CyRoofEdge e1 = surface.FindEdge(item.Org, item.Dir, 0.001);
                            CyRoofEdge e2 = surface.FindEdge(item.Org + item.Dir, item.Dir, 0.001);
                            if (e1 != null || e2 != null)
                            {
                                RoofStatics.RafterCutInfo tag = item.Tag as RoofStatics.RafterCutInfo;
                                // Either edge reference may be null here; only the case where both
                                // are null is skipped.
                                tag.axisEdgeRefs = new NcNodeEdgeRefs(e1, e2);
                            }
                        }
                    }
                }
                // Create beams
                Crease data = crease.CreaseProperties.Data;
                // A crease with no curve points gets plain rafter nodes, and one with curve points
                // gets crease rafters. Both paths are expected to fill tag.ncNode for the rays
                // they handle.
                if (data.CreaseReference.CurvePoints == null)
                    CreateRafterNodes(crease, axis);
                else
                    CreateCreaseRafters(crease, axis);
                // Rays whose tag still has no ncNode are dropped. This is what lets LevelBeams and
                // the bud and copy code read tag.ncNode without a null check.
                RayXYZArray newAxis2 = new RayXYZArray();
                foreach (RayXYZ item in axis.Rays)
                {
                    RoofStatics.RafterCutInfo tag = item.Tag as RoofStatics.RafterCutInfo;
                    if (tag.ncNode == null)
                        continue;
                    newAxis2.Add(item);
                }
                axis = newAxis2;
                return axis;
            }
            catch (Exception e)
            {
                Brivelin.PrilaZo.Logging.Log((object)this, e);
                return null;
            }
        }

        /// <summary>
        /// Shell sort of the axis by the x of their origin
        /// </summary>
        internal static void SortAxisByX(RayXYZArray axis)
        {
            // In-place Shell sort with the gap halving on each pass. For example, 5 rays give gaps
            // 2 and then 1. With 0 or 1 rays, cnt / 2 is 0 and nothing happens. The sort is not
            // stable, so rays with equal origin x may change their relative order.
            int cnt = axis.Count;
            for (int r = cnt / 2; r > 0; r /= 2)
            {
                for (int j = r; j < cnt; j++)
                {
                    int i = j - r;
                    // Insertion sort over the elements spaced r apart: a ray with a larger x keeps
                    // swapping forward by r until its predecessor in that chain is not larger.
                    for (; i >= 0 && axis.Item(i).Org.x > axis.Item(i + r).Org.x; i -= r)
                    {
                        RayXYZ swap = axis.Item(i);
                        axis.Rays[i] = axis.Rays[i + r];
                        axis.Rays[i + r] = swap;
                    }
                }
            }
        }

        /// <summary>
        /// Shell sort of the axis by the y of their origin
        /// </summary>
        internal static void SortAxisByY(RayXYZArray axis)
        {
            // Same gap sequence and swap logic as SortAxisByX, but the ordering key is origin y.
            int cnt = axis.Count;
            for (int r = cnt / 2; r > 0; r /= 2)
            {
                for (int j = r; j < cnt; j++)
                {
                    int i = j - r;
                    for (; i >= 0 && axis.Item(i).Org.y > axis.Item(i + r).Org.y; i -= r)
                    {
                        RayXYZ swap = axis.Item(i);
                        axis.Rays[i] = axis.Rays[i + r];
                        axis.Rays[i + r] = swap;
                    }
                }
            }
        }

        // Level beams
        internal void LevelBeams(RayXYZArray axis)
        {
            // A null axis is ignored. Every ray must carry a RafterCutInfo with an ncNode, which
            // CreateBeamsFromAxis guarantees by filtering. Each node gets a translation by the
            // roof's level Z and is recomputed right away, so its parameters include the lift.
            if (axis != null)
            {
                double levelZ = this.roof.GetLevelZ();
                foreach (RayXYZ item in axis.Rays)
                {
                    RoofStatics.RafterCutInfo tag = item.Tag as RoofStatics.RafterCutInfo;
                    tag.ncNode.Movements.Add(new NcMovementTranslation(new Vector3(0, 0, levelZ)));
                    tag.ncNode.ComputeMovementsAndParameter();
                }
            }
        }

        /// <summary>
        /// Full rafter pipeline for one crease: gather rays, filter them, sort, optionally add
        /// double rafters, build beams, then level them. Returns null when axisList is empty, when
        /// CreateBeamsFromAxis finds nothing, or on any exception.
        /// </summary>
        internal RayXYZArray CreateRafterAxis(BaseRoofCrease crease,
                                BaseObjectCollList axisList,
                                BaseObjectCollList interRafterList,
                                BaseObjectCollList doubleRafterList,
                                RayXYZArray axis)
        {
            RayXYZArray newAxisEx;
            try
            {
                if (axisList.Count < 1)
                    return null;
                // The axis list and the inter-rafter list are both turned into rays in the same
                // way, so the two can be compared with FindRay below.
                RayXYZArray newAxis = this.GetRafterAxisRays(crease, axisList);
                RayXYZArray newInterRafters = this.GetRafterAxisRays(crease, interRafterList);
                RayXYZArray newAxisPre = new RayXYZArray();
                // The first occurrence of each ray wins and later duplicates are skipped. Rays
                // that match an inter-rafter within 0.005 are also dropped, because inter-rafters
                // are handled separately.
                foreach (RayXYZ item in newAxis.Rays)
                {
                    if (FindRay(item, newAxisPre) != null)
                        continue;
                    if (FindRay(item, newInterRafters, true, 0.005) != null)
                        continue;
                    newAxisPre.Add(item);
                }
                // The sort is in place, so AddDoubleRafters and CreateBeamsFromAxis see the rays
                // in ascending order of origin x.
                RoofStaticalStructure.SortAxisByX(newAxisPre);
                BaseRoofShape brs = this.roof as BaseRoofShape;
                // Double rafters are added only when the roof is not flagged as a hall
                // construction; the condition also admits a null roof.
                if (this.roof == null || !brs.ShapeProps.IsHallConstruction)
                    this.AddDoubleRafters(crease, newAxisPre, doubleRafterList, axis);
                // cutRafters is passed as true, so edge references are recorded. LevelBeams
                // accepts null, so a failed build passes through as a null result.
                newAxisEx = this.CreateBeamsFromAxis(crease, newAxisPre, newInterRafters, crease.CrossSurfaces, true);
                this.LevelBeams(newAxisEx);
            }
            catch (Exception e)
            {
                Brivelin.PrilaZo.Logging.Log((object)this, e);
                newAxisEx = null;
            }
            return newAxisEx;
        }

        /// <summary>
        /// Convenience form with no inter-rafters, no double rafters and no existing axis.
        /// </summary>
        internal RayXYZArray CreateAxis(BaseRoofCrease crease, BaseObjectCollList axisList)
        {
            return this.CreateRafterAxis(crease, axisList, null, null, null);
        }

        /// <summary>
        /// Builds a variable-spacing beam area that spans the given bud axis on one cross surface,
        /// then adds a rafter for each resulting ray. Returns null on any exception.
        /// CreateBudRafters calls it only with a non-empty axis.
        /// </summary>
        internal BaseBeamArea CreateBudRafterArea(RayXYZArray axis, BaseRoofCrease crease, CyRoofSurface surface, int manuelStatus)
        {
            try
            {
                // The CyRoofSurface must be a Poly3W whose Tag is the BaseRoofSurface that will
                // own the new area.
                BaseRoofSurface roofSurface = (surface as Poly3W).Tag as BaseRoofSurface;
                double rafterWidth = crease.CreaseProperties.Data.Rafter.Width;
                double rafterHeight = crease.CreaseProperties.Data.Rafter.Height;
                double startPos = 1e+99;
                double endPos = -1e+99;
                foreach (RayXYZ item in axis.Rays)
                {
                    // The span runs from the leftmost ray's left face to the rightmost ray's right
                    // face. For example, rays at x = 0, 1 and 2 with width 0.1 give startPos -0.05
                    // and endPos 2.05.
                    startPos = Brivelin.CyMath.Util.Min(startPos, item.Org.x - 0.5 * rafterWidth);
                    endPos = Brivelin.CyMath.Util.Max(endPos, item.Org.x + 0.5 * rafterWidth);
                }
                BeamDivideProperties fieldProperties = new BeamDivideProperties(eDivideType.between_variable, typeof(BaseBeamArea), 0);
                // The caller's manual-status bits are OR-ed into the defaults and not assigned
                // over them.
                fieldProperties.ManuelStatus |= manuelStatus;
                ParamFieldDivider divider = fieldProperties.Divider;
                // Continuing the example: (2.05 - (-0.05) - 0.1) / 3 = 2.0 / 3 ≈ 0.667 per ray.
                divider.AxisMeasure = (endPos - startPos - rafterWidth) / (double)axis.Count;
                divider.mStartPos = startPos;
                divider.mEndPos = endPos;
                divider.mBeamHeight = rafterHeight;
                divider.mBeamWidth = divider.mBeamWidthLeft = divider.mBeamWidthRight = rafterWidth;
                divider.mAngleZ = 0.0;

                // The area has to be attached to the roof surface before ConstructSolidGeometry
                // runs; the beams read back by GetBeams come from that construction.
                BaseBeamArea rafterArea = new BaseBeamArea(this.roof.Document, fieldProperties, crease.BeamAreaReference);
                roofSurface.AddChildElement(rafterArea, false);
                rafterArea.ConstructSolidGeometry();

                AECElementList beamList = rafterArea.GetBeams();
                BaseObjectCollList axisList = new BaseObjectCollList();
                BaseObjectCollList interRafterList = new BaseObjectCollList();
                // Each generated beam is added to the inter-rafter list, so the axis step below
                // skips positions that the area has already filled.
                foreach (IAECElement item in beamList)
                {
                    BaseObject bobj = item as BaseObject;
                    interRafterList.Add(bobj as IBaseObject);
                }
                RayXYZArray interRafters = new RayXYZArray();
                RayXYZArray newAxis = this.CreateAxis(crease, axisList, interRafterList, interRafters);
                // Each ray's tag supplies the parent beam's properties and the new node. The
                // crease creates the rafter, and the rafter is parented to the area.
                foreach (RayXYZ item in newAxis.Rays)
                {
                    RoofStatics.RafterCutInfo tag = item.Tag as RoofStatics.RafterCutInfo;
                    BaseNcBeamProperties newPrp = new BaseNcBeamProperties(tag.parentBeam.BeamProperties, tag.ncNode);
                    BeamRafter newBeam = crease.CreateRafter(this.roof.Document, newPrp);
                    rafterArea.AddChildElement(newBeam, false);
                }
                return rafterArea;
            }
            catch (Exception e)
            {
                Brivelin.PrilaZo.Logging.Log((object)this, e);
                return null;
            }
        }

        /// <summary>
        /// Returns false only when an exception is caught. A verge crease, or a run that produces
        /// no clipped axis, still returns true.
        /// </summary>
        internal bool CreateBudRafters(BaseRoofCrease crease, RayXYZArray axis)
        {
            try
            {
                if (crease.CreaseProperties.Data.IsVerge)	// verge can not be cut!
                    return true;
                // The projection runs once, and its result is clipped separately against each
                // cross surface. Each surface with a non-empty clip gets its own area.
                RayXYZArray newAxis = this.ProjectBudAxis(crease, axis);
                foreach (Poly3 poly in crease.CrossSurfaces)
                {
                    CyRoofSurface item = poly as CyRoofSurface;
                    // bud axis clipping
                    RayXYZArray budAxis = AxisClipping.ClippAxisList(newAxis, item);
                    if (budAxis != null && budAxis.Count > 0)
                        CreateBudRafterArea(budAxis, crease, item, 64);
                }
                return true;
            }
            catch (Exception exc)
            {
                Brivelin.PrilaZo.Logging.Log((object)this, exc);
                return false;
            }
        }

        /// <summary>
        /// Only used for bud rafter
        /// </summary>
        internal RayXYZArray ProjectBudAxis(BaseRoofCrease crease, RayXYZArray axis)
        {
            // A null axis gives an empty array, so callers can iterate the result without a null
            // check.
            if (axis == null)
                return new RayXYZArray();

            // level projection
            double levelZ = (crease.ParentRoofShape as AECRoofElement).GetLevelZ();
            // The crease matrix is combined with a translation by -levelZ. Points mapped through
            // its inverse below are therefore in crease-local coordinates with the roof level
            // taken out.
            Matrix34 VMat = BaseBeamArea.GetCreaseMatrix(crease) * Matrix34.Translation(0, 0, -levelZ);

            // create projectionMatrix
            Matrix34 invMat = Matrix34.Invert(VMat);
            double eps = 0.0001;
            RayXYZArray newAxis = new RayXYZArray();
            foreach (RayXYZ item in axis.Rays)
            {
                // projection.
                Vector3 axis_org = invMat.MultPoint(item.Org);
                Vector3 axis_end = invMat.MultPoint(item.End);
                // Only rays whose two ends have the same local z within 0.0001 go on to the next
                // checks.
                if (Math.Abs(axis_org.z - axis_end.z) > eps) // horizontal lines
                    continue;
                // exlusive verticale beams
                if (Math.Abs(axis_org.x - axis_end.x) < eps)
                {
                    // check height at half width
                    double insLenTotal = Math.Sqrt(item.Dir.x * item.Dir.x + item.Dir.y * item.Dir.y);
                    double insFactor = insLenTotal / item.Dir.Length;
                    double width = crease.CreaseProperties.Data.Rafter.Width;
                    double insLenCenter = this.ComputeCenterLength(width, VMat, item);
                    double height = insLenCenter * insFactor;
                    if (Math.Abs(axis_org.z - height) > 0.001)
                        continue;
                }
                // compute axis location
                else if (Math.Abs(axis_org.z) > eps || Math.Abs(axis_end.z) > eps)
                    continue;
                // The kept ray is rebuilt from the two projected points, so it is in crease-local
                // coordinates and does not keep the source ray's Tag.
                newAxis.Add(new RayXYZ(true, axis_org, axis_end));
            }
            // Duplicates are removed by FindRay with its default tolerance; the first copy of each
            // ray is the one kept.
            RayXYZArray result = new RayXYZArray();
            foreach (RayXYZ item in newAxis.Rays)
            {
                if (FindRay(item, result) != null)
                    continue;
                result.Add(item);
            }
            newAxis = result;
            return newAxis;
        }

        /*! \fn	copy the rafters of src onto des.
        	
        	des is the target, src is the source.
        	if the creases of src and des point in opposite directions,
        	the direction of the rafters is reversed.
        */
        public static BaseObjectCollList CreateRaftersToCopy(BaseRoofSurface src,
                                                              BaseRoofSurface des,
                                                              bool cutRafters)
        {
            // Returns an empty list when no axis survives the cut, and null on any exception. The
            // returned beams are not attached to any parent.
            try
            {
                BaseObjectCollList list = new BaseObjectCollList();

                // rotation
                BaseRoofCrease srcCrease = src.FindParent(typeof(BaseRoofCrease)) as
                                           BaseRoofCrease;
                BaseRoofCrease desCrease = des.FindParent(typeof(BaseRoofCrease)) as
                                           BaseRoofCrease;
                // Rafters are collected from the source surface and its descendants, because the
                // recursive flag is true.
                BaseObjectCollList childBeams = src.FindChildren(typeof(BeamRafter), true);

                // get matrix
                Matrix34 srcMat = srcCrease.GetGlobalMatrix();
                Matrix34 desMat = desCrease.GetGlobalMatrix();
                Vector3 pt1 = new Vector3(1, 0, 0);
                Vector3 pt2 = new Vector3(0, 0, 1);
                // Each crease's local x direction is mapped into global space without normalizing.
                // A dot product below -0.0017 marks the creases as opposed. For example, (1,0,0)
                // against (-1,0,0) gives -1 and sets reverseFlag, while perpendicular directions
                // give 0 and do not.
                Vector3 srcVec = srcMat.MultNormalNotNormalize(pt1);
                Vector3 desVec = desMat.MultNormalNotNormalize(pt1);
                double dotValue = Vector3.DotProduct(srcVec, desVec);
                bool reverseFlag = dotValue < -0.0017;

                // translate to axis
                RayXYZArray srcAxis = new RayXYZArray();
                // Each rafter becomes a horizontal unit ray from its bough's global origin along
                // the bough's local x. The new tag keeps only parentBeam.
                foreach (BaseObject item in childBeams)
                {
                    BeamRafter beam = item as BeamRafter;
                    RoofStatics.RafterCutInfo tag = new RoofStatics.RafterCutInfo();
                    tag.parentBeam = beam;
                    Matrix34 mat = beam.Bough.ComputeGlobalMatrix();
                    RayXYZ line = new RayXYZ(false, mat.Origin, mat.MultNormalNotNormalize(pt1), tag);
                    line.Dir.z = 0;
                    line.Dir.Normalize();
                    srcAxis.Add(line);
                }

                // axis are created in acad-3D
                // des search axis
                double part = 1;
                if (reverseFlag)
                    part = -1.0;
                Matrix34 invMat = Matrix34.Invert(desMat);
                RayXYZArray desAxis = new RayXYZArray();
                RayXYZ desRay = new RayXYZ(false, desMat.Origin, desVec);
                Vector3 pt3 = desMat.MultNormalNotNormalize(pt2);
                foreach (RayXYZ item in srcAxis.Rays)
                {
                    // A rafter whose ray does not meet the destination crease line is skipped.
                    Vector3 p = RayXYZ.InterSectionTwoRays(desRay, item);
                    if (p == null)
                        continue;
                    // part flips the direction when the creases are opposed, and the tag is
                    // carried over.
                    RayXYZ axis = new RayXYZ(false, p, item.Dir * part, item.Tag);
                    axis.Dir.z = 0;
                    axis.Dir.Normalize();
                    // The ray's end is pierced onto a vertical plane through the destination
                    // crease origin, built with the crease's local z. The direction then runs from
                    // the crease point to that piercing point, and the result is moved into
                    // destination-local coordinates and flattened back to a horizontal unit
                    // direction.
                    Vector3 p2 = Vector3.PiercingVertialWidthPlane(axis.End,
                                                                  desMat.Origin,
                                                                  pt3);
                    if (p2 == null)
                        continue;
                    axis.Dir = p2 - p;
                    axis = RayXYZ.TransCoordinates(axis, invMat);
                    axis.Dir.z = 0;
                    axis.Dir.Normalize();
                    desAxis.Add(axis);
                }

                // clip axis in roofSurface
                CyRoofSurface desSurface = des.GetRoofSurface(invMat);
                Poly3List desList = new Poly3List();
                desList.Add(desSurface as Poly3);

                // create axis
                RoofStaticalStructure blocks = new RoofStaticalStructure(
                          des.FindParent(typeof(AECRoofElement)) as AECRoofElement);
                RayXYZArray cutAxis = blocks.CreateBeamsFromAxis(desCrease, desAxis, null, desList,
                                                    cutRafters);
                if (cutAxis == null)
                    return list;

                // set height
                double levelZ = blocks.roof.GetLevelZ();
                // Each node gets a translation by levelZ, and the ray's origin z is raised by the
                // same amount before the ray is stored in the beam's Tag for the caller.
                foreach (RayXYZ item in cutAxis.Rays)
                {
                    RoofStatics.RafterCutInfo tag = item.Tag as RoofStatics.RafterCutInfo;
                    NcMovementTranslation move = new NcMovementTranslation(new Vector3(0, 0, levelZ));
                    tag.ncNode.Movements.Add(move);


                    // create beam
                    BaseNcBeamProperties prop = new BaseNcBeamProperties(tag.parentBeam.BeamProperties, tag.ncNode);
                    BeamRafter beam = new BeamRafter(src.Document, prop);
                    item.Org.z += levelZ;
                    beam.Tag = item;
                    list.Add(beam);
                }
                return list;
            }
            catch (Exception exc)
            {
                Brivelin.PrilaZo.Logging.Log(null, exc);
                return null;
            }
        }

        /// <summary>
        /// First pass: each section that has an opposite either starts a new pair group or joins an
        /// existing group with the same sections. Sections with no opposite are skipped in this
        /// pass and added as single groups in the second pass. Returns null on any exception.
        /// </summary>
        internal RoofStatics.SurfaceGroupList CollectSectionPairs()
        {
            try
            {
                RoofStatics.SurfaceGroupList result = new RoofStatics.SurfaceGroupList();
                BaseObjectCollList crossSectionList = this.roof.FindChildren(typeof(BaseRoofSection), true);
                foreach (IBaseObject item in crossSectionList)
                {
                    BaseRoofSection section = item as BaseRoofSection;
                    BaseRoofSection oppositeSection = section.OpposideSection;
                    // skip CrossLines
                    if (Object.ReferenceEquals(oppositeSection, null))
                        continue;
                    RoofStatics.SurfaceGroup userDefinedData = result.IsExistObjWithSameSection(section, oppositeSection);
                    if (Object.ReferenceEquals(userDefinedData, null))
                        result.Add(section, oppositeSection);
                    else
                    {
                        // Only a pair group accepts extra sections, and a section equal to the
                        // group's mSec2 is not added again.
                        RoofStatics.PairSurfaceGroup data = userDefinedData as RoofStatics.PairSurfaceGroup;
                        if (!Object.ReferenceEquals(data, null))
                        {
                            if (!section.Equals(data.mSec2))
                                data.AddExtSection(section);
                        }
                    }
                }
                foreach (IBaseObject item in crossSectionList)
                {
                    BaseRoofSection section = item as BaseRoofSection;
                    if (!Object.ReferenceEquals(section.OpposideSection, null))
                        continue;
                    result.Add(new RoofStatics.SingleSurfaceGroup(section));
                }
                return result;
            }
            catch (Exception e)
            {
                Brivelin.PrilaZo.Logging.Log(this, e);
                return null;
            }
        }

        /// <summary>
        /// Looks for the first purlin of the parent crease whose support height matches the tie's
        /// within 0.001. If none matches, or there is no parent rafter, the plane is left
        /// unchanged.
        /// </summary>
        private void AdjustPlaneToPurlin(bool isLeft,
                         RoofStatics.RafterCutInfo parentRafter,
                         TiePiece tie,
                         RayXYZ axis,
                         ref PlanePN plane)
        {
            try
            {
                if (parentRafter == null)
                    return;
                double eps = 0.001;
                double supportHeight = tie.SupportHeight;
                Crease creaseData = parentRafter.parentCrease.CreaseProperties.Data;
                TemplatePurlin purlin0 = null;
                foreach (TemplatePurlin item in creaseData.Purlins)
                {
                    double suppHeight = item.SuppHeight;
                    if (Math.Abs(supportHeight - suppHeight) < eps)
                    {
                        purlin0 = item;
                        break;
                    }
                }
                if (purlin0 == null)
                    return;
                BaseRoofSection parentSection = parentRafter.parentCrease.FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
                //do not use parentRafter! in multiple roof parentRafter is rotated(90 or 180)
                Line3 line = parentSection.SectionProperties.Data.ReferenceEdge;
                Vector3 vline = line.p2 - line.p1;
                Vector3 normal = Vector3.Normalize(new Vector3(-vline.y, vline.x, 0));
                plane.Point = line.p1 + normal * (purlin0.GroundDist + purlin0.Size.x);
                plane.Point.z = axis.Org.z;
                plane.Normal = normal * -1;
            }
            catch (Exception e)
            {
                Brivelin.PrilaZo.Logging.Log(this, e);
            }
        }

        /// <summary>
        /// Builds one or two tie axes at the tie height between the planes of the two rafter sides
        /// and appends them to resultAxis. Exceptions are logged and leave resultAxis with whatever
        /// was added before the failure.
        /// </summary>
        private void CreateTieAxis(RoofStatics.SparrenPair info,
                         TiePiece tie,
                         ref RayXYZArray resultAxis)
        {
            try
            {
                double width = tie.Width;
                // Support height is made absolute by adding the roof level, and the tie axis sits
                // tie.Height above that support height.
                double supportHeight = tie.SupportHeight + this.roof.GetLevelZ();
                double height = supportHeight + tie.Height;

                PlanePN plane1 = info.GetPlane(info.mRafters1,
                                                height, supportHeight, tie);
                PlanePN plane2 = info.GetPlane(info.mRafters2,
                                                height, supportHeight, tie);
                if (plane1 == null && plane2 == null)
                    return;
                // create Ray
                RayXYZ axis = new RayXYZ(info.mBaseAxis);
                axis.Org.z = height;
                // isEI records whether one rafter side was missing. The fallbacks below fill the
                // gap: first a side plane from the pair info, then a plane at the base ray's start
                // or end that is perpendicular to the ray.
                bool isEI = plane1 == null || plane2 == null;
                if (Object.ReferenceEquals(plane1, null))
                    plane1 = info.GetPlane(true, height, supportHeight, this.roof.GetLevelZ());
                if (Object.ReferenceEquals(plane2, null))
                    plane2 = info.GetPlane(false, height, supportHeight, this.roof.GetLevelZ());
                if (Object.ReferenceEquals(plane1, null))
                    plane1 = new PlanePN(axis.Org, Vector3.Normalize(axis.Dir * -1));
                if (Object.ReferenceEquals(plane2, null))
                    plane2 = new PlanePN(axis.Org + axis.Dir, Vector3.Normalize(axis.Dir * 1));
                // Planes without a tag borrow the tag of their side's first rafter, so the purlin
                // adjustment and the width below can find a RafterCutInfo.
                if (plane1.Tag == null && info.mRafters1 != null && info.mRafters1.Count > 0)
                    plane1.Tag = (info.mRafters1.Item(0)).Tag;
                if (plane2.Tag == null && info.mRafters2 != null && info.mRafters2.Count > 0)
                    plane2.Tag = (info.mRafters2.Item(0)).Tag;
                eTiePieceLocation tieLocation = tie.Location;
                if (tieLocation == eTiePieceLocation.eBetween)
                {
                    RoofStatics.RafterCutInfo track1 = plane1.Tag as RoofStatics.RafterCutInfo;
                    RoofStatics.RafterCutInfo track2 = plane2.Tag as RoofStatics.RafterCutInfo;
                    this.AdjustPlaneToPurlin(true, track1, tie, axis, ref plane1);
                    this.AdjustPlaneToPurlin(true, track2, tie, axis, ref plane2);
                }
                // Clipping the base ray against both planes gives the tie's real end points.
                Vector3 pt1 = axis.InterSection(plane1);
                Vector3 pt2 = axis.InterSection(plane2);
                RoofStatics.RafterCutInfo rafter = plane1.Tag as RoofStatics.RafterCutInfo;
                if (rafter == null)
                    rafter = plane2.Tag as RoofStatics.RafterCutInfo;
                if (rafter != null)
                {
                    try
                    {
                        // The offset width becomes the mean of the tie width and the rafter width;
                        // for example, 0.1 and 0.08 give 0.09. If reading the rafter width throws,
                        // the tie width is kept.
                        width = 0.5 * (width + rafter.parentBeam.NcBeamProperties.Width);;
                    }
                    catch
                    {; }
                }
                //
                axis = new RayXYZ(true, pt1, pt2);
                // bug-fix 7.6 (exclusive tiePieces)
                if (axis.Dir.Length > 0.1)
                {
                    // check exist ties oder not
                    {
                        // Ties shorter than 0.1 are dropped. When one side was missing, a tie that
                        // meets any axis already in the result within 0.02 is also dropped.
                        bool exclusive = false;
                        // only ei roof
                        if (isEI)
                        {
                            foreach (RayXYZ item in resultAxis.Rays)
                            {
                                Vector3 p = RayXYZ.InterSectionTwoLines(axis, item, 0.02);
                                if (!Object.ReferenceEquals(p, null))
                                {
                                    exclusive = true;
                                    break;
                                }
                            }
                        }
                        if (!exclusive)
                        {
                            // Middle alignment keeps the axis as it is. Double-sided alignment
                            // adds two copies offset by ± width along the pair plane's normal,
                            // with their infos linked as neighbours. Left alignment shifts by
                            // +width, and any other value shifts by -width.
                            switch (tie.Alignment)
                            {
                            case eTiePieceAlignment.eMiddle:
                                axis.Tag = new RoofStatics.TiePieceInfo(tie, plane1, plane2);
                                resultAxis.Add(axis);
                                break;
                            case eTiePieceAlignment.eDoubleSided:
                                // vorne
                                RayXYZ axis3 = new RayXYZ(axis);
                                axis3.Org += info.mPlane.Normal * width;
                                axis.Org -= info.mPlane.Normal * width;
                                // die eine----
                                RoofStatics.TiePieceInfo tag2 = new RoofStatics.TiePieceInfo(tie, plane1, plane2);
                                RoofStatics.TiePieceInfo tag3 = new RoofStatics.TiePieceInfo(tie, plane1, plane2);
                                axis.Tag = tag2;
                                resultAxis.Add(axis);
                                // hinten
                                axis3.Tag = tag3;
                                resultAxis.Add(axis3);
                                // tag.neighbour
                                tag2.neighBour = tag3;
                                tag3.neighBour = tag2;
                                break;
                            case eTiePieceAlignment.eLeft:
                                axis.Org += info.mPlane.Normal * width;
                                axis.Tag = new RoofStatics.TiePieceInfo(tie, plane1, plane2);
                                resultAxis.Add(axis);
                                break;
                            default:
                                axis.Org -= info.mPlane.Normal * width;
                                axis.Tag = new RoofStatics.TiePieceInfo(tie, plane1, plane2);
                                resultAxis.Add(axis);
                                break;
                            }

                        }
                    }
                }
            }
            catch (Exception e)
            {
                Brivelin.PrilaZo.Logging.Log(this, e);
            }
        }

        /// <summary>
        /// Scans the rays as ordered by origin x and ignores any ray with a noticeable x direction.
        /// srcRay is the ray just before the first one whose right face passes maxX, and desRay is
        /// the first ray whose left face passes minX; the scan stops at desRay. The corrections are
        /// the gaps from srcRay's right face to maxX and from minX to desRay's left face, clamped
        /// at zero.
        /// </summary>
        private void FindBorderRafters(double width,             // 7.3-b1 for sparren with width>0
                         RayXYZArray pure,
                         double maxX,
                         double minX,
                         out RayXYZ srcRay,
                         out RayXYZ desRay,
                         out double corX2,
                         out double corX1)
        {
            corX2 = 0.0;
            corX1 = 0.0;
            srcRay = null;
            desRay = null;
            for (int i = 0; i < pure.Rays.Count; i++)
            {
                RayXYZ rafter = (pure.Rays[i]) as RayXYZ;
                if (Math.Abs(rafter.Dir.x) > 1e-4)
                    continue;
                // Example with width 0.1, rafters at x = 0, 1 and 2, and minX = maxX = 0.5. At
                // index 1, the right face 1.05 passes maxX, so srcRay is the ray at 0; the left
                // face 0.95 passes minX, so desRay is the ray at 1. That gives corX2 = 0.5 - 0.05
                // = 0.45 and corX1 = 0.95 - 0.5 = 0.45.
                double pos1 = rafter.Org.x + 0.5 * width - 1e-8;
                if (Object.ReferenceEquals(srcRay, null) && (pos1 > maxX) && (i > 0))
                    srcRay = pure.Rays[i - 1] as RayXYZ;
                pos1 = rafter.Org.x - 0.5 * width + 1e-8;
                if (Object.ReferenceEquals(desRay, null) && (pos1 > minX))
                {
                    desRay = rafter;
                    break;
                }
            }
            if (!Object.ReferenceEquals(srcRay, null))
                corX2 = Math.Max(0, maxX - (srcRay.Org.x + 0.5 * width));
            if (!Object.ReferenceEquals(desRay, null))
                corX1 = Math.Max(0, desRay.Org.x - 0.5 * width - minX);
            // Gaps below 1e-6 are treated as zero so that rounding noise does not produce tiny
            // corrections.
            if (corX2 < 1e-6)
                corX2 = 0.0;
            if (corX1 < 1e-6)
                corX1 = 0.0;
        }

        private bool IsAutomaticJoint(BeamTrimmerJoint data)
        {
            // if data is null, it is eCreateNone which make no beam, true is better
            if (data == null)
                return true;
            // A joint flagged as geometrically manual counts as not automatic; every other
            // non-null joint counts as automatic.
            if (data.IsManuel(ComponentManuelFlags.geometrical))
                return false;
            return true;
        }
    }
}
