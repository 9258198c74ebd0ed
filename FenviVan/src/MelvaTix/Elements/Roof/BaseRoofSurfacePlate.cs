/*
 * Builds thin solid plates from roof surface polygons and creates the derived living-area and
 * outer-area finish surfaces under a roof surface. ConstructSolidGeometry sweeps the CyRoofSurface
 * polygon, or each of its rungs, into a 0.03 thick slab lifted to the roof level and cuts out its
 * holes, and GetVisualizationObject turns the solids into a cached white scene node. The static
 * helpers form one pipeline: cleanAllfinishedOfRoofSurfaces picks properties and calls
 * setFinishedRoofSurfaceDataList for each type, which gets the outline polygons from the dormer or
 * roof shape, calls firstFullCutSurfaceList (which clips through getFinishRoofPolyList and lifts
 * the 2D results back onto the roof plane), and then reuses, creates or removes child elements to
 * match the result count.
 */
namespace FenviVan.MelvaTix.Elements.Roof
{
    #region Using directives

    using System;
    using System.Runtime.Serialization;
    using Brivelin.CyAEC.Elements;
    using Brivelin.CyAEC.Elements.Roof;
    using Brivelin.CyCore;
    using Brivelin.CyCore.Collections;
    using Brivelin.CyMath;
    using Brivelin.CyMath.Geo3D;
    using Brivelin.CyMath.Geo2D;
    using Brivelin.CyMath.Collections;
    using Brivelin.CySolid;
    using Brivelin.PrilaZo;
    using Brivelin.CyVisu;
    using Brivelin.CyVisu.Public;
    using Brivelin.CyRoof;
    using FenviVan.MelvaTix.IxreTia;
    using FenviVan.MelvaTix.Elements.Common;
    #endregion

    /// <summary>
    /// Summary description for BaseRoofSurfacePlate.
    /// </summary>
    [Serializable]
    public class BaseRoofSurfacePlate : BaseRoofSurface
    {
        #region Constructors

        /// <summary>
        /// Constructor for BaseRoofSurfacePlate
        /// </summary>
        /// <param name="doc">configuration document</param>
        /// <param name="props">configuration properties</param>
        /// <param name="surPoly">plate polygon</param>
        public BaseRoofSurfacePlate(Document doc, RoofSurfacePlateProperties props, CyRoofSurface surPoly)
            : base(doc, props, surPoly)
        {
        }

        /// <summary>
        /// Copy constructor for BaseRoofSurfacePlate
        /// </summary>
        /// <param name="src">BaseRoofSurfacePlate from which to initialize the object</param>
        public BaseRoofSurfacePlate(BaseRoofSurfacePlate src) : base(src)
        {
        }

        /// <summary>
        /// Creation from deserialized data
        /// </summary>
        /// <param name="info">deserialized object data</param>
        /// <param name="context">undo/redo context</param>
        protected BaseRoofSurfacePlate(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        #endregion

        /// <summary>
        /// The copy gets a new GUID so it is a distinct element; CloneUndo below keeps the GUID for
        /// undo and redo.
        /// </summary>
        public override object Clone()
        {
            BaseRoofSurfacePlate clone = new BaseRoofSurfacePlate(this);
            clone.objectGuid = Guid.NewGuid();
            return clone;
        }

        public override object CloneUndo()
        {
            return new BaseRoofSurfacePlate(this);
        }

        /// <summary>
        /// Inserts 3D representation of object into view manager
        /// </summary>
        /// <param name="viewMan">view manager where to insert object</param>
        public override void Insert3DRep(Brivelin.CyCore.ViewMan3D viewMan)
        {
            try
            {
                // The plate is only drawn when it has no parent roof shape or when that shape has
                // IsFreeTimberWork set; otherwise nothing is inserted.
                BaseRoofShape roofShape = FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
                if (roofShape != null && roofShape.ShapeProps.IsFreeTimberWork == false)
                    return;

                // Building or fetching the node can throw from geometry code, so failures are
                // logged rather than passed to the view manager.
                Brivelin.CyVisu.Public.ISceneNode visObject = GetVisualizationObject();
                if (visObject != null)
                {
                    visObject.Selected = objectSelected;
                    viewMan.InsertVisualizationObject(this, visObject);
                }
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            }
        }

        public override void ConstructSolidGeometry()
        {
            try
            {
                // The cached scene node is dropped first, so the next GetVisualizationObject
                // builds a node from the new solids rather than returning the old one.
                if (visualizationObject != null)
                    DisposeVisualizationObject(false);

                ClearSolidGeometry();

                // zbase stays 0 when no roof element parent is found, so the solid then sits at
                // the surface's own heights.
                double zbase = 0.0;
                AECRoofElement roofElem = FindParent(typeof(AECRoofElement)) as AECRoofElement;
                if (roofElem != null)
                {
                    zbase = roofElem.GetLevelZ();
                    double minz = roofElem.Roof.Min.z;
                    double maxz = roofElem.Roof.Max.z;
                }
                // Degenerate input, with fewer than three points or an area of 0.001 or less,
                // leaves the element with no solids after ClearSolidGeometry.
                if (mCyRoofSurface != null && mCyRoofSurface.PointCount > 2 && mCyRoofSurface.Area > 0.001)
                {
                    // The thickness is fixed at 0.03, and the Util.Max floor of 0.001 keeps it
                    // positive if the value is changed.
                    double thickness = 0.03;
                    thickness = Util.Max(thickness, 0.001);
                    // A surface with rungs is built from the rungs alone, one slab each, and its
                    // own outline and holes are not swept.
                    if (mCyRoofSurface.Rungs == null)
                    {
                        Solid solid = new Solid();
                        Vector3 normal = mCyRoofSurface.GetPolygonPlane().Normal;
                        // Sweeping along normal times thickness extrudes the polygon 0.03 along
                        // its plane normal.
                        Vector3 vol = normal * thickness;
                        solid.Sweep(mCyRoofSurface, vol);
                        // Moving back by the sweep vector puts the slab between 0.03 behind the
                        // surface and the surface itself, so the top face lies on the roof
                        // polygon; for example a normal of (0,0,1) gives z from -0.03 to 0 before
                        // the level offset is added.
                        Vector3 translate = vol * -1;
                        Matrix4 mat = Matrix4.Translation(translate);
                        // The second translation raises the slab by the roof element's level
                        // height, and the hole cutters below get the same offset.
                        mat *= Matrix4.Translation(0, 0, zbase);
                        solid.Transform(mat);

                        if (mCyRoofSurface.Holes != null)
                        {
                            foreach (CyRoofSurface mCyRoofSurfaceHole in mCyRoofSurface.Holes)
                            {
                                Poly3 mCyRoofSurfaceCopy = new Poly3(mCyRoofSurfaceHole);
                                Vector3 normalHole = ((CyRoofSurface)mCyRoofSurfaceHole).GetPolygonPlane().Normal;
                                double dotHoleNormalRoof = Vector3.DotProduct(normal, normalHole);
                                Solid solidSub = new Solid();
                                // A hole whose normal does not match the roof normal (dot product
                                // below 0.999) is reversed, so its sweep runs the same way as the
                                // slab's.
                                if (dotHoleNormalRoof < 0.999)
                                {
                                    mCyRoofSurfaceCopy.Revert();
                                }
                                // The cutter is five thicknesses long (0.15), and the shift of
                                // half its length centres it on the hole plane, so it reaches
                                // 0.075 to each side and passes fully through the 0.03 slab.
                                Vector3 volSub = vol * 5;
                                // Each hole is cut inside its own try, so a failing Boolean
                                // difference is logged and only that hole is skipped.
                                try
                                {
                                    mCyRoofSurfaceCopy.RemoveDuplicates();
                                    mCyRoofSurfaceCopy.RemoveUnnecessaryPoints();
                                    if (mCyRoofSurfaceCopy.PointCount > 2)
                                    {
                                        solidSub.Sweep(mCyRoofSurfaceCopy, volSub);
                                        solidSub.Translate(volSub * -0.5);
                                        solidSub.Transform(Matrix4.Translation(0, 0, zbase));
                                        solid.Difference(solidSub);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Logging.Log(this, ex);
                                }
                            }
                        }
                        solids.Add(solid);
                    }
                    else
                    {
                        // Rung slabs are built the same way as the single slab but without any
                        // hole cutting.
                        foreach (Poly3 mRungSurface in mCyRoofSurface.Rungs)
                        {
                            CyRoofSurface r = (CyRoofSurface)mRungSurface;

                            Solid solid = new Solid();
                            Vector3 normal = r.GetPolygonPlane().Normal;
                            Vector3 vol = normal * thickness;
                            solid.Sweep(r, vol);
                            Vector3 translate = vol * -1;
                            Matrix4 mat = Matrix4.Translation(translate);
                            mat *= Matrix4.Translation(0, 0, zbase);
                            solid.Transform(mat);
                            solids.Add(solid);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            }
        }

        public override ISceneNode GetVisualizationObject()
        {
            // Same caching scheme as the living surface, but plates are coloured white, opaque and
            // untextured.
            if (visualizationObject == null && this.Solids != null)
            {
                IGroupNode groupNode = SceneManager.CreateGroupNode();
                (groupNode as ISceneNode).GUID = this.ObjectGuid;
                foreach (Solid solid in solids)
                {
                    ISceneNode vis = solid.VisualizationObject(this.VisualizationMaterials);
                    if (vis.Material != null)
                    {
                        vis.Material.BaseColor = new Brivelin.CyVisu.Color4(1, 1, 1);
                        vis.Material.BaseTexture = null;
                        vis.Material.Transparency = 0;
                    }
                    (groupNode as ISceneNode).AddChild(vis);
                }
                visualizationObject = groupNode as ISceneNode;
                (groupNode as ISceneNode).Selectable = true;
                (groupNode as ISceneNode).LockDispose = true;
            }

            return visualizationObject;
        }

        /// <summary>
        /// Clips the source surface against the outline polygons in 2D and lifts the pieces back
        /// onto the roof plane as new CyRoofSurface objects, each with holes. Returns an empty list
        /// when nothing qualifies and null when an exception is logged.
        /// </summary>
        internal static Poly3List firstFullCutSurfaceList(eFinishRoofSurfaceTyp typ, Poly2List listSubtrahend, CyRoofSurface mCyRoofSurface)
        {
            try
            {
                Poly3List newSufaceList = new Poly3List();
                // The crease matrix gives the roof plane: its origin, and its local Z axis mapped
                // into world space as the plane normal.
                Matrix34 mat = mCyRoofSurface.Crease.ComputeMatrix();
                PlanePN planeRoof = new PlanePN(mat.Origin, mat.MultNormalNotNormalize(new Vector3(0, 0, 1)));
                Poly2 listSource = RoofSurfaceListData.ConvertToPoly2(mCyRoofSurface);

                PlanePN planeCut = planeRoof;
                // For a rung, the cut plane uses the rung polygon's own normal instead, but only
                // if that normal is longer than 0.0001.
                if (mCyRoofSurface.IsRung == true)
                {
                    Plane planeRung = mCyRoofSurface.GetPolygonPlane();
                    if (planeRung != null && planeRung.Normal.Length > 0.0001)
                        planeCut.Normal.CopyValuesFrom(planeRung.Normal);
                }

                // The clip result is a list of Poly2Ex, each holding outer contours and hole
                // contours that are told apart by winding below.
                Poly2ExList clipPolyList = getFinishRoofPolyList(typ, listSource, listSubtrahend);

                foreach (Poly2Ex mCyRoofPoly2Ex in clipPolyList)
                {
                    foreach (Poly2 mCyRoofPoly in mCyRoofPoly2Ex.Contours)
                    {
                        // Only FILL_NONZERO contours start a new surface; FILL_POSITIVE contours
                        // are treated as its holes.
                        if (mCyRoofPoly.Winding == Util.WindingRule.FILL_NONZERO)
                        {
                            CyRoofSurface newSurface = new CyRoofSurface();
                            foreach (Vector2 v in mCyRoofPoly.Points)
                            {
                                // Each 2D point goes through PiercingVertialWidthPlane with the
                                // cut plane, and each edge records the source surface in its
                                // CyRoofEdgeInfo.
                                Vector3 vv = Vector3.PiercingVertialWidthPlane(new Vector3(v), planeCut.Point, planeCut.Normal);
                                newSurface.Points.Add(new CyRoofEdge(vv.x, vv.y, vv.z, new CyRoofEdgeInfo(mCyRoofSurface)));
                            }

                            foreach (Poly2 mCyRoofParentHo in mCyRoofPoly2Ex.Contours)
                            {
                                // Every FILL_POSITIVE contour of the same Poly2Ex is added as a
                                // hole to this outer contour, after duplicate and redundant points
                                // are removed and if more than two points and an area above 0.0001
                                // remain.
                                if (mCyRoofParentHo.Winding == Util.WindingRule.FILL_POSITIVE)
                                {
                                    CyRoofSurface newSurfaceHole = new CyRoofSurface();
                                    mCyRoofParentHo.RemoveDuplicates();
                                    mCyRoofParentHo.RemoveUnnecessaryPoints();
                                    if (mCyRoofParentHo.PointCount > 2 && mCyRoofParentHo.Area > 0.0001)
                                    {
                                        foreach (Vector2 v in mCyRoofParentHo.Points)
                                        {
                                            Vector3 vv = Vector3.PiercingVertialWidthPlane(new Vector3(v), planeCut.Point, planeCut.Normal);
                                            newSurfaceHole.Points.Add(new CyRoofEdge(vv.x, vv.y, vv.z, new CyRoofEdgeInfo(mCyRoofSurface)));
                                        }

                                        // The first point's Tag stores the hole contour's index
                                        // within the Poly2Ex.
                                        newSurfaceHole[0].Tag = mCyRoofPoly2Ex.Contours.IndexOf(mCyRoofParentHo);
                                        newSurface.AddHole(newSurfaceHole);
                                    }
                                }
                            }

                            // Holes of the source surface are carried over by intersecting each
                            // one, in 2D, with the current outer contour.
                            if (mCyRoofSurface.Holes != null)
                            {
                                Poly2List roofSurfaceListData = new Poly2List();
                                foreach (Poly3 hole in mCyRoofSurface.Holes)
                                {
                                    CyRoofSurface cySurfaceHole = (CyRoofSurface)hole;
                                    Poly2 holeSource = RoofSurfaceListData.ConvertToPoly2(cySurfaceHole);
                                    if (holeSource != null && holeSource.Points.Count > 2)
                                    {
                                        roofSurfaceListData.Add(holeSource);
                                    }
                                }

                                // iContour counts every kept source hole, including those that
                                // miss this contour, so a Tag always gives the hole's position in
                                // roofSurfaceListData; for example, if hole 0 misses and hole 1
                                // overlaps, the added hole gets Tag 1.
                                int iContour = 0;
                                foreach (Poly2 mCyRoof2Hole in roofSurfaceListData)
                                {
                                    Poly2List clipHoleList = Poly2Clipper.Clip(Poly2Clipper.OperationType.ctIntersection, mCyRoofPoly, mCyRoof2Hole);
                                    if (clipHoleList == null || clipHoleList.Count == 0)
                                    {
                                        iContour++;
                                        continue;
                                    }
                                    CyRoofSurface newSurfaceHole = new CyRoofSurface();
                                    // The points of all intersection pieces are appended to one
                                    // hole polygon.
                                    foreach (Poly2 mCyRoofHole in clipHoleList)
                                    {
                                        foreach (Vector2 v in mCyRoofHole.Points)
                                        {
                                            Vector3 vv = Vector3.PiercingVertialWidthPlane(new Vector3(v), planeCut.Point, planeCut.Normal);
                                            newSurfaceHole.Points.Add(new CyRoofEdge(vv.x, vv.y, vv.z, new CyRoofEdgeInfo(mCyRoofSurface)));
                                        }
                                    }
                                    // Tag is set before the size check, so a hole that is then
                                    // dropped for being too small still had its tag written.
                                    newSurfaceHole[0].Tag = iContour;
                                    if (newSurfaceHole.PointCount > 2 && newSurfaceHole.Area > 0.0001)
                                        newSurface.AddHole(newSurfaceHole);
                                    iContour++;
                                }
                            }

                            // The same minimum, more than two points and an area above 0.0001,
                            // applies to the finished surface.
                            if (newSurface.PointCount > 2 && newSurface.Area > 0.0001)
                                newSufaceList.Add(newSurface);
                        }
                    }
                }
                return newSufaceList;
            }
            catch (Exception e)
            {
                // Logged with no owner because the method is static; callers get null.
                Logging.Log(null, e);
                return null;
            }
        }
        /// <summary>
        /// Produces the 2D finish regions: for livingArea, the parts of the source inside each
        /// subtrahend polygon; for outsideArea, the source minus all subtrahends, as a single
        /// polygon with holes.
        /// </summary>
        internal static Poly2ExList getFinishRoofPolyList(eFinishRoofSurfaceTyp typ, Poly2 listSource, Poly2List listSubtrahend)
        {
            Poly2ExList clipPolyList = new Poly2ExList();
            // Null input gives an empty list, which callers treat as no finish surfaces.
            if (listSource == null || listSubtrahend == null)
                return clipPolyList;
            try
            {
                switch (typ)
                {
                    // Each outline polygon is intersected with the source separately, so the
                    // result holds one Poly2Ex per outline polygon that overlaps with positive
                    // area.
                    case eFinishRoofSurfaceTyp.livingArea:
                        if (listSource.PointCount > 0 && listSubtrahend.Count > 0)
                        {
                            foreach (Poly2 mCyRoofSurfaceHole in listSubtrahend)
                            {
                                Poly2Ex subPoly = Poly2Clipper.Clip(Poly2Clipper.OperationType.ctIntersection, new Poly2Ex(listSource), new Poly2Ex(mCyRoofSurfaceHole));
                                if (subPoly != null && subPoly.Area > 0)
                                {
                                    clipPolyList.Add(subPoly);
                                }
                            }
                        }
                        break;
                    // A single difference subtracts all outline polygons at once.
                    case eFinishRoofSurfaceTyp.outsideArea:
                        if (listSource.PointCount > 0 && listSubtrahend.Count > 0)
                        {
                            Poly2List clipAuxList = Poly2Clipper.Clip(Poly2Clipper.OperationType.ctDifference, new Poly2Ex(listSource), listSubtrahend);
                            if (clipAuxList != null && clipAuxList.Count > 0)
                            {
                                // The first FILL_NONZERO contour with more than two points and an
                                // area above 0.001 becomes the parent; any later outer contours
                                // are not added.
                                Poly2Ex mParent = null;
                                foreach (Poly2 mCyRoofAux in clipAuxList)
                                {
                                    if (mCyRoofAux.PointCount > 2 && mCyRoofAux.Area > 0.001 && mCyRoofAux.Winding == Util.WindingRule.FILL_NONZERO)
                                    {
                                        mParent = new Poly2Ex(mCyRoofAux);
                                        break;
                                    }
                                }
                                // Every qualifying FILL_POSITIVE contour becomes a hole of that
                                // parent; if no parent was found the result stays empty.
                                if (mParent != null)
                                {
                                    foreach (Poly2 mCyRoofAux in clipAuxList)
                                    {
                                        if (mCyRoofAux.PointCount > 2 && mCyRoofAux.Area > 0.001 && mCyRoofAux.Winding == Util.WindingRule.FILL_POSITIVE)
                                        {
                                            mParent.AddHole(mCyRoofAux);
                                        }
                                    }
                                    clipPolyList.Add(mParent);
                                }
                            }
                        }
                        break;
                }

                return clipPolyList;
            }
            catch (Exception e)
            {
                // Whatever was collected before the failure is still returned.
                Logging.Log(null, e);
                return clipPolyList;
            }
        }

        /// <summary>
        /// Removes the living and outer finish children of the surface.
        /// </summary>
        internal static void cleanAllfinishedSurfaces(BaseRoofSurface surface)
        {
            BaseObjectCollList livingSurfaces = surface.FindChildren(typeof(BaseRoofLivingSurface), false);
            foreach (BaseRoofLivingSurface mLive in livingSurfaces)
            {
                surface.RemoveChildElement(mLive, false);
            }
            BaseObjectCollList outSurfaces = surface.FindChildren(typeof(BaseRoofOuterSurface), false);
            foreach (BaseRoofOuterSurface mOut in outSurfaces)
            {
                surface.RemoveChildElement(mOut, false);
            }
        }
        internal static void cleanAllfinishedOfRoofSurfaces(BaseRoofSurface surface)
        {
            try
            {
                // With no CyRoofSurface there is nothing to clip, and existing finish children are
                // left as they are.
                if (surface.RoofSurface == null)
                {
                    return;
                }
                // Properties are looked up with key 0 for each finish type, and defaults with the
                // same key are created when none are stored; they are used only for newly created
                // children.
                RoofLivingSurfaceProperties livingProps = Application.BaseProps.FindBaseProperties(typeof(BaseRoofLivingSurface), 0, typeof(RoofLivingSurfaceProperties)) as RoofLivingSurfaceProperties;
                if (livingProps == null)
                    livingProps = new RoofLivingSurfaceProperties(typeof(BaseRoofLivingSurface), 0);

                RoofOuterSurfaceProperties outerProps = Application.BaseProps.FindBaseProperties(typeof(BaseRoofOuterSurface), 0, typeof(RoofOuterSurfaceProperties)) as RoofOuterSurfaceProperties;
                if (outerProps == null)
                    outerProps = new RoofOuterSurfaceProperties(typeof(BaseRoofOuterSurface), 0);


                // When rungs exist, each rung is processed for both types and the method returns,
                // so the whole surface is not processed.
                if (surface.RoofSurface.Rungs != null)
                {
                    foreach (Poly3 mRung in surface.RoofSurface.Rungs)
                    {
                        CyRoofSurface mRungSurface = (CyRoofSurface)mRung;
                        setFinishedRoofSurfaceDataList(eFinishRoofSurfaceTyp.livingArea, livingProps, surface, mRungSurface);
                        setFinishedRoofSurfaceDataList(eFinishRoofSurfaceTyp.outsideArea, outerProps, surface, mRungSurface);
                    }
                    return;
                }
                setFinishedRoofSurfaceDataList(eFinishRoofSurfaceTyp.livingArea, livingProps, surface, surface.RoofSurface);
                setFinishedRoofSurfaceDataList(eFinishRoofSurfaceTyp.outsideArea, outerProps, surface, surface.RoofSurface);
            }
            catch (Exception e)
            {
                Logging.Log(null, e);
            }

        }
        /// <summary>
        /// Brings the finish children of one type under parentSurface into line with the clip
        /// result: existing children are updated in order, missing ones are created and surplus
        /// ones are removed. Any exception, including a missing roof shape parent, is logged and
        /// stops the update.
        /// </summary>
        internal static void setFinishedRoofSurfaceDataList(eFinishRoofSurfaceTyp typ, RoofSurfacePlateProperties props, BaseRoofSurface parentSurface, CyRoofSurface srcSurface)
        {
            try
            {
                Poly2List subtrahendList = null;
                AECRoofElement parentInstance = null;
                BaseRoofShape baseRoofShape = null;
                // Inside a dormer, the dormer's base polygons at 0 become the 2D subtrahends;
                // otherwise the enclosing roof shape's outline contours are used.
                BaseDormerShape baseDormerShape = parentSurface.FindParent(typeof(BaseDormerShape)) as BaseDormerShape;
                if (baseDormerShape != null)
                {
                    subtrahendList = new Poly2List();
                    Poly3List mCutPolyList = baseDormerShape.GetBasePolygon(baseDormerShape.Roof, 0);
                    if (mCutPolyList != null)
                    {
                        foreach (Poly3 mCutSubtrahend in mCutPolyList)
                        {
                            subtrahendList.Add(new Poly2(mCutSubtrahend));
                        }
                    }
                    parentInstance = baseDormerShape as AECRoofElement;
                }
                else
                {
                    baseRoofShape = parentSurface.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
                    subtrahendList = baseRoofShape.OutlineContours;
                    parentInstance = baseRoofShape as AECRoofElement;
                }

                {
                    BaseObjectCollList existSurface = null;
                    // FindChildrenOnlyNotGeometricManuel selects the existing children of the
                    // finish type that this update may reuse.
                    if (typ == eFinishRoofSurfaceTyp.livingArea)
                    {
                        existSurface = ComponentBaseUtils.FindChildrenOnlyNotGeometricManuel(
                                      parentSurface
                                      , typeof(BaseRoofLivingSurface)
                                      , false
                                      );
                    }
                    else if (typ == eFinishRoofSurfaceTyp.outsideArea)
                    {
                        existSurface = ComponentBaseUtils.FindChildrenOnlyNotGeometricManuel(
                                     parentSurface
                                     , typeof(BaseRoofOuterSurface)
                                     , false
                           );
                    }
                    // A null lookup result, such as an unknown typ, ends the update without
                    // changes.
                    if (existSurface == null)
                        return;
                    Poly3List newSufaceList = firstFullCutSurfaceList(typ, subtrahendList, srcSurface);
                    {
                        if (newSufaceList != null && newSufaceList.Count > 0)
                        {
                            for (int i = 0; i < newSufaceList.Count; i++)
                            {
                                // Children are matched to new surfaces by index; for example, with
                                // three existing children and two new surfaces, children 0 and 1
                                // get new geometry and child 2 is removed below.
                                if (i < existSurface.Count)
                                {
                                    if (typ == eFinishRoofSurfaceTyp.livingArea)
                                    {
                                        BaseRoofLivingSurface baseFirst = existSurface[i] as BaseRoofLivingSurface;
                                        baseFirst.RoofSurface = newSufaceList[i] as CyRoofSurface;
                                        // The crease is copied from the source because the
                                        // surfaces built by firstFullCutSurfaceList have none, and
                                        // the solid is rebuilt from the new polygon.
                                        baseFirst.RoofSurface.Crease = srcSurface.Crease;
                                        baseFirst.RoofSurface.RemoveDuplicates();
                                        baseFirst.RoofSurface.RemoveUnnecessaryPoints();
                                        baseFirst.ConstructSolidGeometry();
                                    }
                                    else if (typ == eFinishRoofSurfaceTyp.outsideArea)
                                    {
                                        BaseRoofOuterSurface BaseRoofOuterSurface = existSurface[i] as BaseRoofOuterSurface;
                                        BaseRoofOuterSurface.RoofSurface = newSufaceList[i] as CyRoofSurface;
                                        BaseRoofOuterSurface.RoofSurface.Crease = srcSurface.Crease;
                                        BaseRoofOuterSurface.RoofSurface.RemoveDuplicates();
                                        BaseRoofOuterSurface.RoofSurface.RemoveUnnecessaryPoints();
                                        BaseRoofOuterSurface.ConstructSolidGeometry();
                                    }
                                }
                                else
                                {
                                    // New surfaces beyond the existing children become new
                                    // elements, using the parent roof element's document and the
                                    // given properties, and get their solids at once.
                                    CyRoofSurface newSurface = newSufaceList[i] as CyRoofSurface;
                                    newSurface.Crease = srcSurface.Crease;
                                    newSurface.RemoveDuplicates();
                                    newSurface.RemoveUnnecessaryPoints();
                                    if (typ == eFinishRoofSurfaceTyp.livingArea)
                                    {
                                        BaseRoofLivingSurface newBaseRoofLivingSurface = new BaseRoofLivingSurface(parentInstance.Document, props as RoofLivingSurfaceProperties, newSurface);
                                        parentSurface.AddChildElement(newBaseRoofLivingSurface, false);
                                        newBaseRoofLivingSurface.ConstructSolidGeometry();
                                    }
                                    else if (typ == eFinishRoofSurfaceTyp.outsideArea)
                                    {
                                        BaseRoofOuterSurface newBaseRoofOuterSurface = new BaseRoofOuterSurface(parentInstance.Document, props as RoofOuterSurfaceProperties, newSurface);
                                        parentSurface.AddChildElement(newBaseRoofOuterSurface, false);
                                        newBaseRoofOuterSurface.ConstructSolidGeometry();
                                    }
                                }
                            }
                        }
                        // Children past the new count are removed, so the child count ends up
                        // equal to the number of new surfaces.
                        for (int i = newSufaceList.Count; i < existSurface.Count; i++)
                        {
                            parentSurface.RemoveChildElement(existSurface[i] as AECElement, false);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logging.Log(null, e);
            }
        }

        #region Properties
        public RoofSurfacePlateProperties SurfacePlateProperties
        {
            get
            {
                // Returns null if the stored properties are not a RoofSurfacePlateProperties.
                return this.objectProps.GetTypedObject(typeof(RoofSurfacePlateProperties)) as RoofSurfacePlateProperties;
            }
        }
        #endregion

    }
}
