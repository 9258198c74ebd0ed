/*
 * Models one roof surface as a document element that owns a polygon surface (mCyRoofSurface, with
 * optional holes and rungs) and a 3D solid (mSolid) derived from it. ConstructSolidGeometry builds
 * mSolid and raises it by the level height of the enclosing roof element. When there is no polygon
 * and the parent crease is a verge, it builds a box along the section's reference edge instead.
 * GetVisualizationObject wraps that solid in a cached scene node, which Insert3DRep inserts, while
 * Insert2DRep draws the polygon or the solid's faces into top views. ClipPolyBelowZMethode splits
 * the surface, or each of its rungs, at a given height into two lists of tagged polygons, and the
 * replacement-hole helpers build chimney openings in the crease or section frame and find or strip
 * such holes again. Most geometric routines catch exceptions and log them or return false or null
 * rather than throwing.
 */
namespace FenviVan.MelvaTix.Elements.Roof
{
    using System;
    using System.Collections;
    using System.Windows.Forms;
    using System.Runtime.Serialization;
    using FenviVan.MelvaTix.Elements.Common;
    using Brivelin.CyAEC.Elements;
    using Brivelin.CyAEC.Elements.Roof;
    using Brivelin.CyCore;
    using Brivelin.CyCore.Collections;
    using Brivelin.CyCore.V2D;
    using Brivelin.CyGUI.Base;
    using Brivelin.CyGUI.Drawing;
    using Brivelin.CyMath;
    using Brivelin.CyMath.Collections;
    using Brivelin.CyMath.Geo2D;
    using Brivelin.CyMath.Geo3D;
    using Brivelin.CyNcStruct.Lib3D;
    using Brivelin.CyRoof;
    using Brivelin.CySolid;
    using Brivelin.PrilaZo;
    using Brivelin.CyVisu;
    using Brivelin.CyVisu.Public;
    using ResourceHelper = FenviVan.MelvaTix.ResourceHelper;

    #region BaseRoofSurface
    [Serializable]
    public partial class BaseRoofSurface : AECRoofSurface, IAECTreeElement, ISerializable, ICustomTaskProvider
    {
        #region Private data members

        #region roof surface

        /// <summary>
        /// The roof surface poly representation.
        /// </summary>
        protected CyRoofSurface mCyRoofSurface;

        /// <summary>
        /// The Solid.
        /// </summary>
        protected Solid mSolid;

        #endregion

        #endregion

        #region Public part

        #region Constructors and destructors

        /// <summary>
        /// Creates a roof surface for BaseRoofShape i.e.Rafter.
        /// </summary>
        public BaseRoofSurface(Document doc, RoofSurfaceProperties props, CyRoofSurface surPoly)
            : base(doc)
        {
            // Stores the given polygon as is; the properties go into the base property collection,
            // where SurfaceProperties later finds them by type.
            this.mCyRoofSurface = surPoly;
            base.Properties.Add(props);
        }

        /// <summary>
        /// clone-constructor, copy constructor.
        /// Objects of same root (e.g. same type) may access private data members, not only
        /// data members of the actual object.
        /// </summary>
        public BaseRoofSurface(BaseRoofSurface src)
            : base(src)
        {
            // The new surface comes from SurfacePolyCloneFrom with a default-constructed matrix;
            // the result may be null, so it is checked before use.
            this.mCyRoofSurface = SurfacePolyCloneFrom(src.mCyRoofSurface, new Matrix34());
            if (this.mCyRoofSurface != null)
            {
                // The crease link is cleared on the new instance's surface, so it holds no crease
                // until one is set again.
                this.mCyRoofSurface.Crease = null;
            }
            // The solid is cloned only when the source has one; otherwise mSolid stays null until
            // ConstructSolidGeometry builds it.
            if (src.mSolid != null)
            {
                this.mSolid = src.mSolid.Clone() as Solid;
            }
        }

        /// <summary>
        /// Deserialisation constructor.
        /// </summary>
        public BaseRoofSurface(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// When implemented by a class, populates a <see cref="System.Runtime.Serialization.SerializationInfo"/>
        /// with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo"/> to
        /// populate with data. </param><param name="context">The destination for this serialization.</param>
        /// <exception cref="System.Security.SecurityException">The caller does not have the required permission.
        /// </exception>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Serialize the base class
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override object Clone()
        {
            // Clone differs from CloneUndo only in that it assigns a fresh GUID after the copy
            // constructor has run.
            BaseRoofSurface c = new BaseRoofSurface(this);
            c.objectGuid = Guid.NewGuid();
            return c;
        }

        #endregion

        #region Finding 

        /// <summary>
        /// This event will be called after an "Undo" or "Redo".
        /// </summary>
        /// <param name="eventArgs"></param>
        protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
        {
            // Only forwards to the base handler; neither the surface nor the solid is refreshed
            // here.
            base.OnAppliedData(eventArgs);
        }

        /// <summary>
        /// Returns a copy of <code>this</code> BaseRoofSurface without a GUID. Used for Undo/Redo.
        /// Calls the copy constructor of BaseRoofSurface.
        /// </summary>
        /// <returns>Returns a copy of <code>this</code> BaseRoofSurface without a GUID.</returns>
        public override object CloneUndo()
        {
            return (new BaseRoofSurface(this));
        }

        #endregion

        #region Custom task 

        /// <summary>
        /// Adds tasks to the context menu.
        /// </summary>
        /// <param name="customTasks">The array to which the custom tasks should be added.</param>
        /// <returns>true if the tasks should replace the default task list, false otherwise</returns>
        public bool AddCustomTasks(CustomTaskList customTasks)
        {
            // No task is added, and returning true marks this list as a replacement for the
            // default tasks, per the contract above.
            return true;
        }

        #endregion

        #region sotate

        /// <summary>
        /// Handler with an event signature: after confirmation it hands the selection to the
        /// nearest dormer shape, else to the nearest roof shape. Only when neither encloses the
        /// surface does it remove the surface's tree from the document.
        /// </summary>
        void onRebuildTree(object sender, EventArgs args)
        {
            Document doc = this.Document;
            if (doc == null)
            {
                return;
            }
            // Stops unless RennotraUtils.AskForChangeExistPosNumbers returns true for the
            // document.
            if (!RennotraUtils.AskForChangeExistPosNumbers(doc))
            {
                return;
            }

            // The dormer is looked up before the roof, so a surface that has both ancestors
            // selects the dormer. In either case the method returns right after firing the event,
            // and the tree is kept.
            BaseDormerShape dormer = this.FindParent(typeof(BaseDormerShape)) as BaseDormerShape;
            if (dormer != null)
            {
                AECEvents.FireOnSelectChangeBaseObject(this, new AECEventArgs(dormer));
                return;
            }

            BaseRoofShape roof = this.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
            if (roof != null)
            {
                AECEvents.FireOnSelectChangeBaseObject(this, new AECEventArgs(roof));
                return;
            }

            // Reached only for a surface with neither parent; a failure while removing is logged
            // with its stack trace and not rethrown.
            try
            {
                this.RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);
            }
            catch (Exception e)
            {
                Logging.Log(this, e.StackTrace, LoggingType.Error);
            }
        }

        /// <summary>
        /// Empty hook that derived classes may override; for a plain surface it does nothing.
        /// </summary>
        public virtual void RebuildTree(AECElement sender, object data)
        {
        }

        #endregion

        #region Visualization

        #region 2D visualization

        /// <summary>
        /// Draws the outline with the Hatch flag. For each hole of three or more points it then
        /// draws either the opening shape of a tagged roof window or, for a dormer hole, the hole
        /// itself; all other holes are not drawn. Any exception is logged without a source object,
        /// and drawing stops there.
        /// </summary>
        public void Insert2DRepCreateSurface(ViewMan2D viewMan, LineProperties lineProps, FillProperties fillProps)
        {
            try
            {
                if (this.mCyRoofSurface == null)
                {
                    return;
                }

                CyRoofSurface roofSur = this.mCyRoofSurface;
                // A polygon with fewer than three points encloses no area, so nothing is drawn,
                // not even the holes.
                if (roofSur.Points.Count < 3)
                {
                    return;
                }
                viewMan.InsertPoly3Ex(this, new Poly3Ex(roofSur), lineProps, fillProps, V2DObjectBehaviorFlags.Ignore | V2DObjectBehaviorFlags.Hatch);
                if (roofSur.Holes != null)
                {
                    foreach (Poly3 holes in roofSur.Holes)
                    {
                        if (holes.Points.Count < 3)
                        {
                            continue;
                        }
                        // Holes that are plain Poly3 rather than CyRoofSurface carry neither a
                        // window tag nor the dormer flag, so they fall through both branches
                        // below.
                        CyRoofSurface holes2 = holes as CyRoofSurface;
                        BaseRoofWindow wTag = holes2 != null ? holes2.Tag as BaseRoofWindow : null;

                        if (wTag != null)
                        {
                            // The window's own shape contour is drawn in place of the hole
                            // polygon; it is skipped when null or when it has fewer than three
                            // points.
                            Poly3 pol = wTag.GetOpeningPoly3(BaseOpening.OpeningContourType.BaseRoofWindowShapePoly3);
                            if (pol != null && pol.Points.Count > 2)
                            {
                                viewMan.InsertPoly3Ex(this, new Poly3Ex(pol), lineProps, fillProps, V2DObjectBehaviorFlags.Ignore | V2DObjectBehaviorFlags.Hatch);
                            }
                        }
                        else
                        {
                            if (holes2 != null && holes2.IsFromDormer)
                            {
                                viewMan.InsertPoly3Ex(this, new Poly3Ex(holes), lineProps, fillProps, V2DObjectBehaviorFlags.Ignore | V2DObjectBehaviorFlags.Hatch);
                            }
                        }
                    }
                }
            }
            catch
            {
                Logging.Log(null, "BaseRoofSurface.Insert2DRepCreateSurface", LoggingType.Error);
            }

        }

        public override void Insert2DRep(ViewMan2D viewMan)
        {
            // Nothing is drawn, in any view, unless the surface sits under a BaseRoofShapeEx.
            BaseRoofShapeEx roofShapeEx = this.FindParent(typeof(BaseRoofShapeEx)) as BaseRoofShapeEx;
            if (roofShapeEx == null)
            {
                return;
            }
            if (viewMan != null)
            {
                if (viewMan is ViewManTopView)
                {
                    // With a polygon surface, the outline and holes are drawn. Without one, only a
                    // verge crease parent leads to drawing, and then it draws the solid built by
                    // ConstructSolidGeometry.
                    if (mCyRoofSurface != null)
                    {
                        this.Insert2DRepCreateSurface(viewMan, new LineProperties(), new FillProperties());
                    }
                    else
                    {
                        BaseRoofCrease parentCrease = this.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                        if (parentCrease != null)
                        {
                            FenviVan.MelvaTix.IxreTia.Crease creaseProp = parentCrease.CreaseProperties.Data;
                            if (creaseProp.IsVerge)
                            {
                                if (this.mSolid != null)
                                {
                                    Poly3ExList polyExs = this.mSolid.FacesPolys();
                                    foreach (Poly3Ex pol3 in polyExs)
                                    {
                                        // FacesPolys gives the face polygons of the solid; faces
                                        // without any contour are skipped, and the others are
                                        // drawn without the Hatch flag, unlike the surface
                                        // polygons.
                                        if (pol3.Contours.Count >= 1)
                                        {
                                            viewMan.InsertPoly3Ex(this, pol3, new LineProperties(), new FillProperties(), V2DObjectBehaviorFlags.Ignore);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Section views get no geometry here; the surface is announced through an event
                // carrying eInsertedRep2D. This check is independent of the top view check above.
                if (viewMan as ViewManSection != null)
                {
                    AECEvents.FireOnInsertBaseObject(this, new AECEventArgs(viewMan, 
                        eAECEventArgsDescription.eInsertedRep2D));
                }
            }
        }

        #endregion

        #region 3D visualization

        public override void Insert3DRep(ViewMan3D viewMan)
        {
            try
            {
                // The surface is shown only under a BaseRoofShapeEx or a FlatRoofElement;
                // otherwise the method returns before any scene node is requested.
                BaseRoofShapeEx parent = this.FindParent(typeof(BaseRoofShapeEx)) as BaseRoofShapeEx;
                if (parent == null)
                {
                    FenviVan.MelvaTix.Elements.FlatRoof.FlatRoofElement fr = FindParent(typeof(FenviVan.MelvaTix.Elements.FlatRoof.FlatRoofElement)) as FenviVan.MelvaTix.Elements.FlatRoof.FlatRoofElement;
                    if (fr == null)
                    {
                        return;
                    }
                }

                // The node comes from GetVisualizationObject and is null when no solid has been
                // built, in which case nothing is inserted.
                ISceneNode node = this.GetVisualizationObject();
                if (node != null)
                {
                    // The selection state is copied onto the node at each insertion because the
                    // node is cached between calls.
                    node.Selected = this.objectSelected;
                    viewMan.InsertVisualizationObject(this, node);
                }
            }
            catch (Exception exc)
            {
                Logging.Log(this, "Insert3DRep", exc.StackTrace, LoggingType.Error);
            }
        }

        #endregion

        #region ConstructPolyFromCyRoofSurface, ConstructValidNoUnderSlopeRoofSurfacePolys, ConstructValidUnderSlopeRoofSurfacePolys, ClipPolyBelowZ, ConstrucVectorForClipPoly, CreatePolyFromTwoPolys

        /// <summary>
        /// Copies the outline into a Poly3Ex and adds only those holes that are CyRoofSurface with
        /// IsFromDormer set. Window holes, replacement holes and plain Poly3 holes are left out, so
        /// their areas stay part of the polygon. Returns null for a null surface.
        /// </summary>
        internal static Poly3Ex ConstructPolyFromCyRoofSurface(CyRoofSurface cyRoofSurface)
        {
            if (cyRoofSurface == null)
            {
                return null;
            }
            Poly3Ex ret = new Poly3Ex(((Poly3)cyRoofSurface).Clone() as Poly3);

            if (cyRoofSurface.Holes != null)
            {
                foreach (Poly3 p in cyRoofSurface.Holes)
                {
                    CyRoofSurface s = p as CyRoofSurface;
                    if (s != null)
                    {
                        if (s.IsFromDormer)
                        {
                            ret.AddHole(p.Clone() as Poly3);
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Splits one surface at the horizontal plane z = thicknessOfClip. A surface lying fully
        /// below or fully above goes whole into one list; otherwise it is cut along the line where
        /// its own plane meets that horizontal plane. Returns false when that line cannot be found,
        /// when the surface has no extent along it, or on any exception, which is swallowed.
        /// </summary>
        private static bool ClipPolyBelowZ(double thicknessOfClip, BaseRoofSurface baseRoofSur, CyRoofSurface roofSur, Poly3ExList pListBelowZ, Poly3ExList pListAfterZ)
        {
            try
            {
                Plane planeOwnPoly = roofSur.GetPolygonPlane();


                PlanePN planeVertZ = new PlanePN(new Vector3(0, 0, thicknessOfClip), new Vector3(0, 0, 1));
                PlanePN planeOwn = new PlanePN(roofSur.Points[0], planeOwnPoly.Normal);

                // No intersection line exists when the surface plane is parallel to the horizontal
                // plane, such as a flat surface; the caller then gets false and nothing is added.
                RayXYZ irayFormIt = RayXYZ.GetInterRay(planeOwn, planeVertZ);
                if (irayFormIt == null)
                {
                    return false;
                }
                double tmin = double.MaxValue;
                double tmax = double.MinValue;
                double zmin = double.MaxValue;
                double zmax = double.MinValue;
                double t = 0;
                Vector3 dir = Vector3.Normalize(irayFormIt.Dir);
                foreach (Vector3 p in roofSur.Points)
                {
                    // t is the parameter that RayXYZ.GetLambdaPlumb returns for each vertex on the
                    // intersection line. tmin and tmax give the surface's span along the cut line,
                    // while zmin and zmax give its height range.
                    t = RayXYZ.GetLambdaPlumb(irayFormIt, p);
                    if (t < tmin)
                    {
                        tmin = t;
                    }
                    if (t > tmax)
                    {
                        tmax = t;
                    }
                    zmin = Util.Min(zmin, p.z);
                    zmax = Util.Max(zmax, p.z);
                }

                // Polygons whose first contour has an area of at most prec are dropped silently,
                // but the method still returns true for them.
                double prec = 0.0001;

                //bounding box complete below Vertz
                if (zmax < thicknessOfClip + 0.00001)
                {
                    //add to pListBelowZ
                    Poly3Ex poly = ConstructPolyFromCyRoofSurface(roofSur);
                    // The whole surface, keeping only its dormer holes, goes to pListBelowZ when
                    // its highest vertex is below the plane height plus 0.00001.
                    if (poly != null && poly.Contours.Count > 0 && poly.Contours[0].PointCount > 2 && poly.Contours[0].Area > prec)
                    {
                        poly.Tag = baseRoofSur;
                        pListBelowZ.Add(poly);
                    }
                    return true;
                }

                // The test for lying above has no tolerance, so a surface whose highest vertex
                // sits exactly at the plane height has already been counted as below.
                if (zmin > thicknessOfClip)
                {
                    Poly3Ex poly = ConstructPolyFromCyRoofSurface(roofSur);
                    if (poly != null && poly.Contours.Count > 0 && poly.Contours[0].PointCount > 2 && poly.Contours[0].Area > prec)
                    {
                        poly.Tag = baseRoofSur;
                        pListAfterZ.Add(poly);
                    }
                    return true;
                }
                // A surface with no extent along the cut line cannot be split by the rectangles
                // below, so false is returned.
                if (tmax - tmin < 0.00001)
                {
                    return false;
                }

                // The span is widened by 10 at each end so that the cutting rectangles reach past
                // both ends of the surface along the line.
                tmin -= 10;
                tmax += 10;


                Vector2 p1 = new Vector2(irayFormIt.Org + dir * tmin);
                Vector2 p2 = new Vector2(irayFormIt.Org + dir * tmax);

                // off is perpendicular to the line in plan and 200 units long. For dir = (1, 0, 0)
                // it is (0, -200), so the first rectangle covers the strip from the line down to y
                // - 200 and the second the strip up to y + 200.
                Vector2 off = new Vector2(-dir.y, dir.x) * -200;
                Poly2 poly1 = new Poly2();
                poly1.AddPoint(p1);
                poly1.AddPoint(p2);
                poly1.AddPoint(p2 + off);
                poly1.AddPoint(p1 + off);
                // Poly2ToPoly3 subtracts the rectangle from the surface, so pListBelowZ receives
                // the part on the side away from off. The second call keeps the part on the other
                // side for pListAfterZ.
                Poly2ToPoly3( pListBelowZ,  baseRoofSur,  roofSur,  poly1);

                poly1 = new Poly2();
                poly1.AddPoint(p2);
                poly1.AddPoint(p1);
                poly1.AddPoint(p1 - off);
                poly1.AddPoint(p2 - off);
                Poly2ToPoly3( pListAfterZ,  baseRoofSur,  roofSur,  poly1);

                return true;
            }
            catch
            {
            }
            return false;
        }
        /// <summary>
        /// Returns true when the point lies on any edge, including the closing edge from the last
        /// point back to the first.
        /// </summary>
        private static bool IsPoint2OnEdgesPolygon2(Vector2 point1, Poly2 poly2)
        {
            for (int i = 0; i < poly2.Points.Count; i++)
            {
                if (i == poly2.Points.Count - 1)
                {
                    if (point1.OnLineSegment(poly2.Points[i], poly2.Points[0]))
                    {
                        return true;
                    }
                }
                else
                {
                    if (point1.OnLineSegment(poly2.Points[i], poly2.Points[i + 1]))
                    {
                        return true;
                    }

                }
            }
            return false;
        }

        /// <summary>
        /// Tests poly3inner against poly3outer after both are converted to Poly2. It returns false
        /// as soon as any inner vertex lies on an outer edge, true if any inner vertex is inside,
        /// and false otherwise or on any exception.
        /// </summary>
        private static bool IsPoly1InPoly2(Poly3 poly3outer, Poly3 poly3inner)
        {
            try
            {
                Poly2 poly2outer = new Poly2(poly3outer);
                Poly2 poly2inter = new Poly2(poly3inner);
                foreach (Vector2 p2in in poly2inter.Points)
                {
                    if (IsPoint2OnEdgesPolygon2(p2in, poly2outer))
                    {
                        return false;
                    }
                }
                // One inside vertex is enough, but because of the edge test above, a hole that
                // touches the outline is never reported as inside.
                foreach (Vector2 p2in in poly2inter.Points)
                {
                    if (poly2outer.IsPointInside(p2in))
                    {
                        return true;
                    }
                }
            }
            catch
            {
                return false;
            }

            return false;


        }

        /// <summary>
        /// cut out holes
        /// </summary>
        /// <param name="pListBelowZ"></param>
        /// <param name="baseRoofSur"></param>
        /// <param name="roofSur"></param>
        /// <param name="poly12"></param>
        private static void Poly2ToPoly3(Poly3ExList pListBelowZ, BaseRoofSurface baseRoofSur, CyRoofSurface roofSur, Poly2 poly12)
        {

            // Subtracts the plan rectangle poly12 from the surface outline and then subtracts the
            // union of all surface holes from each remaining piece. Each cleaned piece with three
            // or more points and an area of at least prec is added as a Poly3Ex tagged with
            // baseRoofSur. Unlike ConstructPolyFromCyRoofSurface, this uses every hole, not only
            // dormer holes.
            Poly3List listFromHoles = new Poly3List();
            if (roofSur.Holes != null)
            {
                // With no holes, listFromHoles stays an empty list.
                listFromHoles = Poly3W.Union(roofSur.Holes);
            }
            double prec = 0.0001;
            Poly3List pListResult = new Poly3List();

            pListResult.Add(new Poly3(poly12));
            // The difference may come back null, in which case nothing is added to the list.
            Poly3List pListLowerZ = Poly3W.Difference((Poly3)roofSur, pListResult);
            if (pListLowerZ != null)
            {
                foreach (Poly3 poly in pListLowerZ)
                {

                    if (poly.PointCount < 3)
                    {
                        continue;
                    }
                    if (poly.Area < prec)
                    {
                        continue;
                    }
                    Poly3List adjPList = Poly3W.Difference(poly, listFromHoles);
                    // A null difference keeps the piece unchanged rather than dropping it.
                    if (adjPList == null)
                    {
                        adjPList = new Poly3List();
                        adjPList.Add(poly);
                    }

                    foreach (Poly3 p in adjPList)
                    {
                        p.RemoveDuplicates();
                        p.RemoveUnnecessaryPoints();
                        if (p.PointCount < 3)
                        {
                            continue;
                        }
                        if (p.Area < prec)
                        {
                            continue;
                        }
                        Poly3Ex pPoly3Ex = new Poly3Ex(new Poly3(p));
                        pPoly3Ex.Tag = baseRoofSur;
                        // Each union hole that lies inside the piece, according to IsPoly1InPoly2,
                        // is also attached as an inner contour. The holes are cleaned in place, so
                        // listFromHoles itself changes on the first pass.
                        foreach (Poly3 pinner in listFromHoles)
                        {
                            pinner.RemoveDuplicates();
                            pinner.RemoveUnnecessaryPoints();
                            if (pinner.PointCount < 3)
                            {
                                continue;
                            }
                            if (pinner.Area < prec)
                            {
                                continue;
                            }

                            if (IsPoly1InPoly2(p, pinner))
                            {
                                pPoly3Ex.AddHole(pinner);
                            }
                        }

                        pListBelowZ.Add(pPoly3Ex);
                    }


                }
            }

        }

        /// <summary>
        /// Splits the surface at height thicknessOfClip. Both out lists are created before anything
        /// else, so callers receive lists even when false is returned. Without rungs the whole
        /// surface is split; with rungs each rung is split on its own, and the pieces on each side
        /// are merged by ConstrucVectorForClipPoly.
        /// </summary>
        internal bool ClipPolyBelowZMethode(double thicknessOfClip, out Poly3ExList pListBelowZ, out Poly3ExList pListAfterZ)
        {
            pListBelowZ = new Poly3ExList();
            pListAfterZ = new Poly3ExList();
            try
            {
                if (this.mCyRoofSurface == null)
                {
                    return false;
                }
                if (this.mCyRoofSurface.Rungs == null)
                {
                    return ClipPolyBelowZ(thicknessOfClip, this, this.mCyRoofSurface, pListBelowZ, pListAfterZ);
                }
                else
                {
                    Poly3ExList pt1 = new Poly3ExList();
                    Poly3ExList pt2 = new Poly3ExList();
                    // allVert turns false if any rung fails to split, but the remaining rungs are
                    // still processed and their pieces are kept.
                    bool allVert = true;
                    foreach (Poly3 pr in this.mCyRoofSurface.Rungs)
                    {
                        // Each rung must be a CyRoofSurface; the direct cast throws otherwise, and
                        // the catch below then returns false.
                        CyRoofSurface rungSur = (CyRoofSurface)pr;
                        if (!ClipPolyBelowZ(thicknessOfClip, this, rungSur, pt1, pt2))
                        {
                            allVert = false;
                        }
                    }

                    pListBelowZ = ConstrucVectorForClipPoly(this, pt1);
                    pListAfterZ = ConstrucVectorForClipPoly(this, pt2);
                    return allVert;
                }

            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Merges pieces from several rungs. The first contour of each Poly3Ex is taken as outline
        /// and any further contours as holes, each passed through Poly2, and outlines and holes are
        /// unioned separately. All merged holes are then added to each merged outline, which is
        /// tagged with baseRoofSur. On any exception the error is logged and an empty list is
        /// returned.
        /// </summary>
        private static Poly3ExList ConstrucVectorForClipPoly(BaseRoofSurface baseRoofSur, Poly3ExList pList)
        {
            try
            {
                Poly3ExList ret = new Poly3ExList();


                Poly3List lOutlines = new Poly3List();
                Poly3List lHoles = new Poly3List();
                foreach (Poly3Ex p in pList)
                {
                    lOutlines.Add(new Poly3(new Poly2(p.Contours[0])));
                    for (int i = 1; i < p.Contours.Count; i++)
                    {
                        lHoles.Add(new Poly3(new Poly2(p.Contours[i])));
                    }
                }

                // Pieces from neighbouring rungs that overlap are merged into one outline by the
                // union.
                Poly3List result1 = Poly3W.Union(lOutlines);
                Poly3List result2 = Poly3W.Union(lHoles);

                foreach (Poly3 p in result1)
                {
                    Poly3Ex pPoly3Ex = new Poly3Ex(p);
                    pPoly3Ex.Tag = baseRoofSur;
                    if (result2 != null && result2.Count > 0)
                    {
                        foreach (Poly3 h in result2)
                        {
                            pPoly3Ex.AddHole(h);
                        }
                    }
                    ret.Add(pPoly3Ex);
                }
                return ret;
            }
            catch (Exception exc)
            {
                Logging.Log(null, exc.StackTrace, LoggingType.Error);
                return new Poly3ExList();
            }
        }

        #endregion

        /// <summary>
        /// Constructs the solid geometry.
        /// Only called if property <see cref="Element.SolidGeometryValid">
        /// SolidGeometryValid</see> = false.
        /// 
        /// Pseudocode:
        /// <code>
        /// if (<see cref="visualizationObject" /> != null) then
        ///     dispose visualization object
        /// end if;
        /// 
        /// call ClearSolidGeometry();
        /// 
        /// add all faces of the solid geometry to faceVector;
        /// 
        /// call Solid.Construct(faceVector, -precAdjacentFaces);
        /// </code>
        /// </summary>
        public override void ConstructSolidGeometry()
        {
            try
            {
                // first dispose the visualization object (see description of Element.Dispose)
                if (this.visualizationObject != null)
                {
                    // The old node is disposed before the solid changes, because
                    // GetVisualizationObject reuses any existing node and builds from mSolid only
                    // when visualizationObject is null.
                    this.DisposeVisualizationObject(false);
                }
                base.ClearSolidGeometry();
                // zDif is the level height of the enclosing AECRoofElement, or 0 without one; the
                // solid is raised by it, matching the offset that GetRoofSurface applies to the
                // polygon.
                double zDif = 0;
                AECRoofElement roofEle = this.FindParent(typeof(AECRoofElement)) as AECRoofElement;
                if (roofEle != null)
                {
                    zDif = roofEle.GetLevelZ();
                }

                if (this.mCyRoofSurface != null)
                {
                    CyRoofSurface cyThingToDraw = this.mCyRoofSurface;

                    Poly3List faceVector = new Poly3List();
                    int precAdjacentFaces = -1;

                    Solid solid = new Solid();
                    // Each polygon, or each rung when rungs exist, contributes two faces, itself
                    // and a copy with reversed point order, so both orientations lie in the same
                    // plane.
                    if (cyThingToDraw.Rungs == null)
                    {
                        AECRoofElement.AddFacePoly(faceVector, cyThingToDraw);
                        Poly3 polPart2 = new Poly3(cyThingToDraw);
                        polPart2.Points.Reverse();
                        AECRoofElement.AddFacePoly(faceVector, polPart2);
                    }
                    else
                    {
                        foreach (Poly3 pr in cyThingToDraw.Rungs)
                        {
                            CyRoofSurface rungSur = (CyRoofSurface)pr;
                            AECRoofElement.AddFacePoly(faceVector, rungSur);
                            Poly3 polPart2 = new Poly3(rungSur);
                            polPart2.Points.Reverse();
                            AECRoofElement.AddFacePoly(faceVector, polPart2);
                        }

                    }

                    solid.Construct(faceVector, precAdjacentFaces);

                    solid.Tag = null;
                    solid.TextureMatrixInverted = null;
                    solid.Translate(0, 0, zDif);
                    mSolid = solid;
                }
                else
                {//Vergsteine
                    // Without a polygon, a solid is built only for a verge crease inside a section
                    // whose reference edge is longer than 0.00000001. It is a box sized from the
                    // edge length and the fixed values 0.3 and 0.03, moved up by the crease
                    // overhang and then placed by the crease matrix.
                    BaseRoofCrease baseCreas = this.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                    if (baseCreas != null)
                    {
                        FenviVan.MelvaTix.IxreTia.Crease creaseProp = baseCreas.CreaseProperties.Data;
                        if (creaseProp.IsVerge)
                        {
                            BaseRoofSection pSec = baseCreas.FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
                            if (pSec != null)
                            {
                                double len = pSec.SectionProperties.Data.ReferenceEdge.Length;
                                if (len > 0.00000001)
                                {
                                    Matrix34 mat = creaseProp.GetMatrix();

                                    Solid solid = new Solid();
                                    solid.Box(new Vector3(len, 0.3, 0.03));
                                    solid.Translate(0, 0, creaseProp.Overhang);

                                    solid.Transform(new Matrix4(mat));

                                    // A box whose area is 0.00001 or less is not kept, and mSolid
                                    // is not assigned on this path.
                                    if (Util.Abs(solid.Area()) > 0.00001)
                                    {
                                        solid.Translate(0, 0, zDif);
                                        mSolid = solid;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Logging.Log(this, exc.StackTrace, LoggingType.Error);
            }
        }

        /// <summary>
        /// Returns the 3d visualising object.
        /// 
        /// Pseudocode:
        /// <code>
        /// if (visualizationObject = null) then
        ///     create a new group node
        ///     set GUID of the group node
        ///     use the solid geometry to create a visualization object
        ///     add the visualization object to the group node
        ///     set visualizationObject to the group node
        /// end if
        /// 
        /// if (visualizationObject != null)
        ///     set transparency of the group node to true
        /// end if
        /// return visualizationObject
        /// 
        /// </code>
        /// </summary>
        /// <returns></returns>
        public override ISceneNode GetVisualizationObject()
        {
            // The scene node is built once from mSolid and reused while visualizationObject is
            // set; with no solid and no cached node, null is returned.
            if (this.visualizationObject == null && mSolid != null)
            {
                IGroupNode roofgroup = SceneManager.CreateGroupNode();
                roofgroup.GUID = ObjectGuid;
                ISceneNode node = mSolid.VisualizationObject(VisualizationMaterials);

                // The material is forced to plain white with no texture and no transparency,
                // whatever the visualization materials supplied.
                if (node.Material != null)
                {
                    node.Material.BaseColor = new Color4(1, 1, 1);
                    node.Material.BaseTexture = null;
                    node.Material.Transparency = 0;
                }

                roofgroup.AddChild(node);

                visualizationObject = roofgroup;
                roofgroup.Selectable = true;
                roofgroup.LockDispose = true;
            }

            if (visualizationObject != null)
            {
                // Transparent is set on every call, including for a node that already existed.
                visualizationObject.Transparent = true;
            }

            return visualizationObject;
        }

        #endregion


        #region preview dialog

        /// <summary>
        /// This method prepares the preview-dialog. 
        /// </summary>
        /// <param name="args">see Brivelin.CyGui.UI.CyDialogPageArgs</param>
        /// <returns>all created pages of type <see cref="BasePage"/>. Return null if some error occures.</returns>
        /// 
        /// Pseudocode:
        /// <code>
        /// if arguments are valid then
        ///     set the title of the dialog
        ///     add the dialog pages to the dialog
        ///     set event handling properties for the dialog
        /// end if
        /// </code>
        public override IList PreparePageDialog(CyDialogPageArgs args)
        {
            try
            {
                // Returns null for null args or on any exception, which is logged; otherwise the
                // title, pages and event handling modes are set on args.PageDialog.
                if (args == null)
                {
                    return null;
                }

                args.PageDialog.Text = ResourceHelper.GetString("strRoofSurface");

                IList pageList = this.AddDialogPages(args);

                // set event handling properties for the preview dialog
                args.PageDialog.DataEventHandling = PageEventHandlingType.AlwaysChangeable;
                args.PageDialog.DefaultsEventHandling = PageEventHandlingType.Always;
                args.PageDialog.PreviewEventHandling = PageEventHandlingType.Never;

                return pageList;

            }
            catch (Exception exc)
            {
                Logging.Log(this, "PreparePageDialog", exc.StackTrace, LoggingType.Error);
                return null;
            }
        }

        #endregion

        #region rafter

        public static BaseObjectCollList CreateRaftersToCopy(BaseRoofSurface src, BaseRoofSurface des, bool cutRafters)
        {
            return FenviVan.MelvaTix.IxreTia.RoofStaticalStructure.CreateRaftersToCopy(src, des, cutRafters);
        }

        #endregion

        #region IsMutableBy

        /// <summary>
        /// Tests whether a object is modifiable by a modification.
        /// A roof surface is never modified by a modification.
        /// </summary>
        /// <param name="modification"></param>
        /// <returns>always false</returns>
        public override bool IsMutableBy(Modifications modification)
        {
            return false;
        }
        #endregion



        #endregion

        /// <summary>
        /// Collects the holes of RoofSurface whose Tag is a ReplacementHoleTag or a BaseRoofWindow,
        /// and leaves all other holes out. RoofSurface must not be null, and each hole must be a
        /// CyRoofSurface because of the direct cast.
        /// </summary>
        internal Poly3List ReplacementHolesFromSurface()
        {
            Poly3List ret = new Poly3List();
            if (RoofSurface.Holes == null)
            {
                return ret;
            }
            foreach (Poly3 p in RoofSurface.Holes)
            {
                CyRoofSurface cyHole = (CyRoofSurface)p;
                ReplacementHoleTag holeTag = cyHole.Tag as ReplacementHoleTag;
                if (holeTag != null)
                {
                    ret.Add(cyHole);
                    continue;
                }
                BaseRoofWindow bRoof = cyHole.Tag as BaseRoofWindow;
                if (bRoof != null)
                {
                    ret.Add(cyHole);
                    continue;
                }
            }
            return ret;
        }

        /// <summary>
        /// Removes exactly the holes that ReplacementHolesFromSurface returns. Gathering them into
        /// a separate list first keeps Holes from being changed while it is enumerated. A null
        /// surface or hole list leaves everything as is, and failures are logged.
        /// </summary>
        internal void RemoveReplacementHolesFromSurface()
        {
            try
            {
                if (this.RoofSurface == null || this.RoofSurface.Holes == null)
                {
                    return;
                }
                Poly3List hList = ReplacementHolesFromSurface();
                foreach (Poly3 p in hList)
                {
                    this.RoofSurface.Holes.Remove(p);
                }
            }
            catch (Exception exc)
            {
                Logging.Log(this, exc.StackTrace, LoggingType.Error);
            }
        }

        /// <summary>
        /// Builds the chimney footprint as a rectangle centred on the origin and then transforms it
        /// by the chimney's transformation matrix. For Width 0.6 and Depth 0.4 the corners start as
        /// (-0.3, -0.2), (0.3, -0.2), (0.3, 0.2) and (-0.3, 0.2).
        /// </summary>
        internal static Poly2 ConvertRoofChimney2Poly2(BaseChimney baseChimney)
        {
            double w2 = baseChimney.Width / 2;
            double h2 = baseChimney.Depth / 2;
            Poly2 pol = new Poly2();
            pol.Points.Add(new Vector2(-w2, -h2));
            pol.Points.Add(new Vector2(w2, -h2));
            pol.Points.Add(new Vector2(w2, h2));
            pol.Points.Add(new Vector2(-w2, h2));

            pol.Transform(baseChimney.Transformation.Matrix);

            return pol;
        }

        /// <summary>
        /// Maps each point with Vector3.PiercingVertialWidthPlane, using the crease matrix origin
        /// and the crease matrix applied to the unit Z vector. The mapped polygon and a new
        /// CyRoofSurface tagged with a ReplacementHoleTag for the chimney and crease go to
        /// RoofCrease.ReplacementHoleAddEdges. Returns null and logs on any failure, for example
        /// when there is no parent crease.
        /// </summary>
        internal CyRoofSurface ConstructReplacementHole(Poly3 subtrPoly3, BaseChimney baseChimney)
        {
            try
            {

                Matrix34 matCrease = this.ParentCreaseElement.CreaseProperties.Data.GetMatrix();
                Vector3 normale = matCrease.Origin;
                Vector3 organWidthPlane = matCrease.MultNormalNotNormalize(Vector3.unitZ);
                Poly3 subtrPoly = new Poly3();
                foreach (Vector3 v in subtrPoly3.Points)
                {
                    subtrPoly.Points.Add(Vector3.PiercingVertialWidthPlane(v, normale, organWidthPlane));
                }
                CyRoofSurface retCyRoofSur = new CyRoofSurface();
                retCyRoofSur.Tag = new ReplacementHoleTag(baseChimney, ParentCreaseElement);
                Brivelin.CyAEC.Elements.Roof.RoofCrease.ReplacementHoleAddEdges(subtrPoly, retCyRoofSur);
                return retCyRoofSur;
            }
            catch (Exception exc)
            {
                Logging.Log(this, exc.StackTrace, LoggingType.Error);
                return null;
            }
        }
        /// <summary>
        /// Builds the replacement-hole rectangle for a chimney footprint given in plan. The
        /// footprint is mapped into the frame of the section's reference edge, and its bounding box
        /// is widened by timber distances and sizes. The widened rectangle is then mapped back and
        /// handed to the Poly3 overload.
        /// </summary>
        internal CyRoofSurface ConstructReplacementHole(Poly2 locPoly2, BaseChimney baseChimney)
        {
            try
            {
                BaseRoofSection section = this.ParentSectionElement;
                Line3 redLine = section.SectionProperties.Data.ReferenceEdge;

                Matrix34 matRedLFromes = Matrix34.FromTwoPoints(redLine.p1, redLine.p2);
                Matrix34 matFromesRedL = Matrix34.FromTwoPointsInvers(redLine.p1, redLine.p2);

                Poly3 subtrPoly3 = new Poly3();
                foreach (Vector2 v in locPoly2.Points)
                {
                    // Each 2D point is mapped with z = 0 by matFromesRedL, the matrix built with
                    // FromTwoPointsInvers from the reference edge end points.
                    subtrPoly3.Points.Add(matFromesRedL.MultPoint(v.x, v.y,0));
                }

                BBox3 bbox = subtrPoly3.GetBBox();

                FenviVan.MelvaTix.IxreTia.Crease crease = this.ParentCreaseElement.CreaseProperties.Data;
                double angle = crease.Pitch;
                TimberReplacementProperties timber =null;
                // Looks for rafter replacement properties on the chimney; if several exist, the
                // last one found is used.
                foreach (BaseProperties pr in ((BaseObject)baseChimney).Properties)
                {
                    TimberReplacementProperties t = pr as TimberReplacementProperties;
                    if(t != null && t.Type == eReplacementTypes.Rafter)
                    {
                        timber =  t;
                    }
                }
                if(timber == null)
                {
                    // When none exists, a new one is created and added to the chimney's
                    // properties, so this call changes the chimney itself.
                    timber = new TimberReplacementProperties(typeof(BaseChimney), eReplacementTypes.Rafter,0);
                    ((BaseObject)baseChimney).Properties.Add(timber);

                }
                // Defaults that apply before the timber values: 0.05 at the sides and below, and
                // the crease rafter's width and height.
                double addX = 0.05;
                double addYBottom = 0.05;
                double width = crease.Rafter.Width;
                double height = crease.Rafter.Height;
                if(timber.Type == eReplacementTypes.TiePiece && crease.TiePieces.Count>0)
                {
                    width = crease.TiePieces[0].Width;
                    height = crease.TiePieces[0].Height;
                }
                if(timber != null)
                {
                    // The timber values replace the defaults; height keeps the value chosen above
                    // when TrimmerJoistRafterHeight is set.
                    addX = timber.PackedPieceDistanceSides;
                    addYBottom = timber.TrimmerJoistDistance;
                    width = timber.TrimmerJoistWidth;
                    if (!timber.TrimmerJoistRafterHeight)
                    {
                        height = timber.TrimmerJoistHeight;
                    }
                }

               
                // Extra margins above and below the bounding box along the y axis of the reference
                // edge frame. For example, with addYBottom 0.05, width 0.1, height 0.2, and a
                // pitch whose cosine is 0.8 and sine 0.6: hightTop = 0.05 + 0.08 = 0.13 and
                // hightBottom = 0.05 + 0.12 + 0.08 = 0.25.
                double hightTop = addYBottom + width * Util.Cos(angle);
                double hightBottom = addYBottom + height * Util.Sin(angle) + width * Util.Cos(angle);
                double addWith = addX;

                Poly3 pol3 = new Poly3();
                // The corners lie at z = 0: the box is widened by addWith on both x sides, by
                // hightBottom below and by hightTop above, and then mapped back by matRedLFromes.
                pol3.Points.Add(new Vector3(bbox.min.x - addWith, bbox.min.y - hightBottom, 0));
                pol3.Points.Add(new Vector3(bbox.max.x + addWith, bbox.min.y - hightBottom, 0));
                pol3.Points.Add(new Vector3(bbox.max.x + addWith, bbox.max.y + hightTop, 0));
                pol3.Points.Add(new Vector3(bbox.min.x - addWith, bbox.max.y + hightTop, 0));
                pol3.Transform(new Matrix4( matRedLFromes));

                return ConstructReplacementHole(pol3, baseChimney); ;
            }
            catch (Exception exc)
            {
                Logging.Log(this, exc.StackTrace, LoggingType.Error);
                return null;
            }
        }

        #region CyRoofSurface

        #region public data members

        #region surface

        /// <summary>
        /// Looked up by type in the property collection; null when no RoofSurfaceProperties object
        /// is present.
        /// </summary>
        public RoofSurfaceProperties SurfaceProperties
        {
            get
            {
                return this.objectProps.GetTypedObject(typeof(RoofSurfaceProperties)) as RoofSurfaceProperties;
            }
        }
        public CyRoofSurface GetRoofSurface()
        {
            return this.GetRoofSurface(null);
        }

        /// <summary>
        /// Returns the result of SurfacePolyCloneFrom with its Tag set to this element, or null
        /// when there is no surface. Under an AECRoofElement the matrix is a translation by that
        /// element's level height combined with mat; without one, mat alone or a
        /// default-constructed matrix is used.
        /// </summary>
        public CyRoofSurface GetRoofSurface(Matrix34 mat)
        {
            CyRoofSurface retPoly = null;
            if (this.mCyRoofSurface == null)
            {
                return null;
            }


            AECRoofElement pRoofElement = this.FindParent(typeof(AECRoofElement)) as AECRoofElement;
            if (pRoofElement != null)
            {
                Matrix34 matrix = Matrix34.Translation(0, 0, pRoofElement.GetLevelZ());
                

                if (mat != null)
                {
                    // The translation is combined with mat through *=, with the translation as the
                    // left operand.
                    matrix *= mat;
                }

                retPoly = SurfacePolyCloneFrom(this.mCyRoofSurface, matrix);

                retPoly.Tag = this;
                return retPoly;
            }
            else
            {
                if (mat != null)
                {
                    retPoly = SurfacePolyCloneFrom(this.mCyRoofSurface, mat);
                }
                else
                {
                    retPoly = SurfacePolyCloneFrom(this.mCyRoofSurface, new Matrix34());
                }
                retPoly.Tag = this;
                return retPoly;
            }
        }

        /// <summary>
        /// Returns the roof surface object.
        /// </summary>
        public override CyRoofSurface RoofSurface
        {
            get
            {
                // Returns the stored surface itself, without the level height offset and Tag that
                // GetRoofSurface applies.
                return this.mCyRoofSurface;
            }
            set
            {
                // Replaces the stored surface; mSolid and any visualization node are not rebuilt
                // by this setter.
                this.mCyRoofSurface = value;
            }
        }

        /// <summary>
        /// Returns the <see cref="RoofSectionProperties" /> from the parental roof element i.e. section.
        /// </summary>
        public override RoofSection ParentRoofSectionData
        {
            get
            {
                BaseRoofSection secEle = this.FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
                if (secEle != null)
                {
                    return secEle.SectionProperties.Data;
                }

                return null;
            }
        }

        /// <summary>
        /// get the parent crease
        /// </summary>
        public BaseRoofCrease ParentCreaseElement
        {
            get
            {
                return this.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
            }
        }

        /// <summary>
        /// Nearest BaseRoofSection ancestor, or null. ConstructReplacementHole with a Poly2 uses it
        /// without a null check, so a missing section ends in that method's catch and a null
        /// result.
        /// </summary>
        public BaseRoofSection ParentSectionElement
        {
            get
            {
                return this.FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
            }
        }

        #endregion
        #endregion

        #endregion

    }
    #endregion
}
