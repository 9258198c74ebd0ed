/*
 * Models a field of beams that a ParamFieldDivider, stored in BeamDivideProperties, lays out over
 * a rectangle or over the roof surfaces of an enclosing BaseRoofCrease. ConstructSolidGeometry
 * computes three world-space caches: the outline polygons, a vertical front rectangle and the
 * symbol polylines. Insert2DRep draws these caches in the top view, and Move and Transform update
 * them in place so they stay in step with the element transform. RebuildTree turns the axis lines
 * from GetBeams into beam children and then rebuilds the geometry. Under a crease, the surfaces
 * are taken into the crease's local frame, and tree update and rebuild delegates are routed to the
 * crease or its roof shape.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.CyRoof;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Collections;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.Elements.BeamTools;
using FenviVan.MelvaTix.Tools;
using Brivelin.CyVisu.Public;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.GeoTools;

namespace FenviVan.MelvaTix.Elements.Beams
{
    [Serializable]
    public class BaseBeamArea : AECElement, ISerializable, IAECTreeElement
    {
        public ToolMulti3D multiTool3D = null;
        /// <summary>
        /// Outline polygons in world coordinates. ConstructSolidGeometry clears and refills this
        /// list, and Move and Transform change it in place.
        /// </summary>
        public Poly3List borderPolyList = new Poly3List();
        /// <summary>
        /// Open polylines in world coordinates. Insert2DRep draws each pair of consecutive points
        /// as a line segment, so a 4-point symbol gives 3 segments.
        /// </summary>
        public Poly3List symbolPolyList = new Poly3List();
        /// <summary>
        /// Vertical rectangle in the local xz plane at y = 0, in world coordinates. It stays null
        /// until ConstructSolidGeometry has run, and Move and Transform need it to be set.
        /// </summary>
        public Poly3 frontPoly = null;

        /// <summary>
        /// Scene node released in Dispose. Move shifts its 3D lines together with the polygon
        /// caches.
        /// </summary>
        protected ISceneNode visuContainer = null;
        /// <summary>
        /// Created once, on the first ConstructSolidGeometry call, and registered in
        /// visualizationMaterials. Later rebuilds reuse it instead of adding another material.
        /// </summary>
        protected IMaterial areaMaterial = null;

        /// <summary>
        /// The properties go into objectProps, where the DivideProperties getter finds them. trans
        /// becomes the element's local-to-world transformation, which is the frame for every local
        /// coordinate used below.
        /// </summary>
        public BaseBeamArea(Document doc, BeamDivideProperties properties, Matrix34 trans)
          : base(doc)
        {
            objectProps.Add(properties);
            Transformation.Matrix = new Matrix4(trans);
        }

        /// <summary>
        /// The three caches are cloned instead of shared. Move and Transform change polygons in
        /// place, so shared lists would move the source together with the copy. visuContainer and
        /// areaMaterial are not copied, so the copy creates its own.
        /// </summary>
        public BaseBeamArea(BaseBeamArea src) : base(src)
        {
            if (src.borderPolyList != null)
            {
                borderPolyList = src.borderPolyList.Clone() as Poly3List;
            }
            if (src.frontPoly != null)
            {
                frontPoly = src.frontPoly.Clone() as Poly3;
            }
            if (src.symbolPolyList != null)
            {
                symbolPolyList = src.symbolPolyList.Clone() as Poly3List;
            }
        }

        /// <summary>
        /// GetObjectData writes only base data, so after deserialization the caches are empty lists
        /// and frontPoly is null until ConstructSolidGeometry runs again.
        /// </summary>
        public BaseBeamArea(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        public override object Clone()
        {
            // The new GUID makes the clone a separate object from this one. CloneUndo below
            // assigns no new GUID.
            BaseBeamArea roofEx = new BaseBeamArea(this);
            roofEx.objectGuid = System.Guid.NewGuid();
            return roofEx;
        }

        public override object CloneUndo()
        {
            return CloneWithChildren(null, true, null, true) as BaseBeamArea;
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if ((disposing) && (visuContainer != null))
                {
                    // LockDispose is cleared first so the scene manager can release the node. The
                    // finally block runs base disposal even when this step throws.
                    visuContainer.LockDispose = false;
                    SceneManager.DisposeSceneNode(visuContainer);
                    visuContainer = null;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// val starts at 0, so ManuelStatus ends up holding only this flag, and any flags set
        /// before are cleared. Any exception, for example when no BeamDivideProperties is present,
        /// is swallowed without logging.
        /// </summary>
        public void SetManuel(ComponentManuelFlags flag)
        {
            try
            {
                int val = 0;
                FlagSet.SetFlag(ref val, (int)flag);
                DivideProperties.ManuelStatus = val;
            }
            catch
            {
            }
        }

        public virtual void RebuildTree(AECElement sender, object data)
        {
            try
            {
                AECElement parent = Parent as AECElement;
                // Makes sure this element is listed among its parent's children before its own
                // children are replaced. undoRedo is false, so the call is made outside the undo
                // path.
                if (parent != null && !parent.Children.Contains(this))
                {
                    parent.AddChildElement(this, false);
                }
                // When bit 1 or bit 64 of ManuelStatus is set, the existing children are kept and
                // only the geometry is rebuilt.
                if (!FlagSet.AnyFlagsSet(DivideProperties.ManuelStatus, 1) &&
                    !FlagSet.AnyFlagsSet(DivideProperties.ManuelStatus, 64))
                {
                    // Old children are removed first, so regenerated beams don't stack up on
                    // repeated rebuilds. If GetBeams fails it returns null; the foreach then
                    // throws, the error is logged, and ConstructSolidGeometry is skipped for this
                    // call.
                    RemoveChildren();
                    AECElementList beams = GetBeams();
                    foreach (IAECElement elem in beams)
                    {
                        AECElement aecElem = (AECElement)elem;
                        this.AddChildElement(aecElem, false);
                    }
                }
                ConstructSolidGeometry();
            }
            catch (Exception e) { Logging.Log(this, e.StackTrace, LoggingType.Error); }
            return;
        }

        protected override void OnBaseObjectNotification(BaseObjectEventArgs eventArgs)
        {
            base.OnBaseObjectNotification(eventArgs);
        }

        public override void RemoveBough(AECElement treeElement, Document.UndoMode undoMode)
        {
            base.RemoveBough(treeElement, undoMode);
            return;
        }

        public override void UpdateModified(BaseObjectEventArgs eventArgs)
        {
            try
            {
                base.UpdateModified(eventArgs);
                // Only committed PropertiesChanged events that are not reactive and are sent by a
                // beam area mark the enclosing BaseRoofShapeEx as free timber work. Other events
                // stop at the base handling.
                if (eventArgs.Description != BaseObjectEventDescription.UncommittedProps)
                {
                    if (eventArgs.Description == BaseObjectEventDescription.PropertiesChanged)
                    {
                        if ((eventArgs.Reactive == false) && (eventArgs.Sender is BaseBeamArea))
                        {
                            if (FindParent(typeof(BaseRoofShapeEx)) is BaseRoofShapeEx vRoof)
                            {
                                vRoof.ShapeProps.IsFreeTimberWork = true;
                            }
                        }
                    }
                }
            }
            catch (Exception e) { Logging.Log(this, e.StackTrace, LoggingType.Error); }
            return;
        }

        public override object GetUpdateData(TreeMutationReason reason)
        {
            // A tree transformation supplies no update data. Every other reason hands this element
            // to the tree as the data.
            switch (reason)
            {
                case TreeMutationReason.TreeTransformation:
                    {
                        return null;
                    }
                default:
                    {
                        return this;
                    }
            }
        }

        public override void InitDelegates(TreeMutationReason reason)
        {
            // Outside a crease the base class sets every delegate. Inside one, undo entries and
            // update data come back to this element, and update and rebuild go to a parent.
            BaseRoofCrease crease = FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
            if (crease != null)
            {
                switch (reason)
                {
                    case TreeMutationReason.Undefined:
                        {
                            base.InitDelegates(reason);
                        }
                        return;
                    // On a selection change, update and rebuild go to the roof shape above the
                    // crease. If no shape is found, they fall back to the crease itself.
                    case TreeMutationReason.SelectionChanged:
                        BaseRoofShape shape = crease.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
                        Tree.SetUndoEntryDelegate = this;
                        if (shape != null)
                        {
                            Tree.SetUpdateDelegates = shape;
                            Tree.SetRebuildDelegates = shape;
                        }
                        else
                        {
                            Tree.SetUpdateDelegates = crease;
                            Tree.SetRebuildDelegates = crease;
                        }
                        Tree.SetTransformedTreeDelegate = null;
                        Tree.SetGetUpdateDataDelegate = this;
                        return;
                    // Any other reason except Undefined routes update and rebuild straight to the
                    // crease. The transformed-tree delegate is cleared in both branches.
                    default:
                        Tree.SetUndoEntryDelegate = this;
                        Tree.SetUpdateDelegates = crease;
                        Tree.SetRebuildDelegates = crease;
                        Tree.SetTransformedTreeDelegate = null;
                        Tree.SetGetUpdateDataDelegate = this;
                        return;
                }
            }
            else
            {
                base.InitDelegates(reason);
            }
            return;
        }

        public override bool IsMutableBy(Modifications modification)
        {
            // Only modifications that include the Move flag are accepted. Every other kind of
            // modification is refused.
            if (FlagSet.AnyFlagsSet(modification, Modifications.Move))
            {
                return true;
            }
            return false;
        }

        public override void OnReconstructSolidGeometry()
        {
            base.OnReconstructSolidGeometry();
            // Inside a crease this element does not rebuild its own geometry on this notification;
            // it only does so when it has no crease parent.
            BaseRoofCrease creasePoly = FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
            if (creasePoly == null)
            {
                ConstructSolidGeometry();
            }
        }

        public override int AddChildElement(IAECElement childElement, bool undoRedo)
        {
            int index = base.AddChildElement(childElement, undoRedo);
            // Beams of the AECNcNodeElement type get their solid geometry right after they are
            // attached, so new children from RebuildTree are built at once.
            AECNcNodeElement newElem = childElement as AECNcNodeElement;
            if (newElem != null)
            {
                newElem.ConstructSolidGeometry();
            }
            return index;
        }

        public AECElementList GetBeams()
        {
            try
            {
                AECElementList added = new AECElementList();
                ParamFieldDivider div = DivideProperties.Divider;
                // Beam defaults come from the application's base properties. When none are
                // registered, a FreeTimber default is created for this call only.
                BaseNcBeamProperties beamProp = Application.BaseProps.FindBaseProperties(typeof(BaseNcBeamProperties), 0) as BaseNcBeamProperties;
                if (beamProp == null)
                {
                    beamProp = new BaseNcBeamProperties(typeof(BaseNcBeam), eNcBeamTypes.FreeTimber, true);
                }
                Matrix34 areaMat = Transformation.Matrix.GetMatrix34();
                Matrix34 roofMat = new Matrix34();
                Poly3List usePolyList = new Poly3List();
                bool isRoof = false;
                BaseRoofCrease crease = FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                if (crease != null)
                {
                    // Roof surfaces are requested in the area's local frame through the inverse of
                    // the area matrix, the same frame the divider works in.
                    Matrix34 inverted = Matrix34.Invert(areaMat);
                    BaseObjectCollList surfaces = crease.FindRoofSurfaces(false);
                    foreach (IBaseObject obj in surfaces)
                    {
                        BaseRoofSurface roofSurface = obj as BaseRoofSurface;
                        CyRoofSurface surface = roofSurface.GetRoofSurface(inverted);
                        if (surface != null)
                        {
                            usePolyList.Add(surface);
                        }
                    }
                    // isRoof is set only inside this crease branch and only when at least one roof
                    // surface exists.
                    isRoof = surfaces.Count > 0;
                    // The crease matrix is generated on demand, because the axis test below reads it.
                    if (crease.globalMatrix == null)
                    {
                        crease.UpdateMatrices();
                    }
                    Vector3 YAchse = crease.globalMatrix.MultNormalNotNormalize(new Vector3(0.0, 1.0, 0.0));
                    crease.globalMatrix.MultNormalNotNormalize(new Vector3(1.0, 0.0, 0.0));
                    // The beam direction comes from mAngleZ in the local xy plane as (sin, cos),
                    // so an angle of 0 points along local +y. It is then taken into world space.
                    Vector3 longDir = new Vector3(Math.Sin(div.mAngleZ), Math.Cos(div.mAngleZ), 0.0);
                    Vector3 longDirWorld = areaMat.MultNormalNotNormalize(longDir);
                    double d1 = Vector3.DotProduct(Vector3.Normalize(longDirWorld), YAchse);
                    // When the beam direction is not parallel to the crease's world Y axis (|dot|
                    // differs from 1 by more than 1e-5), mBeamRotX is recomputed. Otherwise the
                    // stored value is kept.
                    if (Util.Abs(Util.Abs(d1) - 1.0) > 1e-05)
                    {
                        // Builds a frame along the beam direction, takes its y axis back into the
                        // area's local frame, and stores the elevation of that axis in mBeamRotX,
                        // written straight into the shared divider. Example: tAInv = (0, 3, 4)
                        // gives hyp = 3 and atan2(4, 3) ≈ 0.927 rad.
                        Matrix34 rotMat = Matrix34.FromTwoPoints(areaMat.Origin, areaMat.Origin + longDirWorld);
                        Vector3 tAchse = rotMat.MultNormalNotNormalize(new Vector3(0.0, 1.0, 0.0));
                        Vector3 tAInv = inverted.MultNormalNotNormalize(tAchse);
                        if (Util.Abs(tAInv.z) > 1e-05)
                        {
                            double hyp = Math.Sqrt(tAInv.x * tAInv.x + tAInv.y * tAInv.y);
                            div.mBeamRotX = Util.Atan2(tAInv.z, hyp);
                        }
                        else
                        {
                            div.mBeamRotX = 0.0;
                        }
                    }
                }
                // Each line is later multiplied by areaMat, so the axis lines are used as local
                // coordinates of the area.
                Line3List beamList = div.GetBeamAxisList(roofMat, usePolyList);
                foreach (Line3 line in beamList)
                {
                    // Each beam gets its own copy, so the per-beam width and height don't change
                    // the shared defaults.
                    BaseNcBeamProperties prop = (beamProp as ICloneable).Clone() as BaseNcBeamProperties;
                    // An axis start point may carry a Vector3 tag whose y and z become width and
                    // height. Without a tag the default sizes stay.
                    Vector3 ext = line.p1.Tag as Vector3;
                    if (ext != null)
                    {
                        prop.Width = ext.y;
                        prop.Height = ext.z;
                    }
                    prop.AxisPosture = eAxisPosture.Horizontal;
                    Matrix34 lineMat = Matrix34.FromTwoPoints(line.p1, line.p2) * areaMat;
                    BaseNcBeam beam = null;
                    if (isRoof)
                    {
                        if (crease == null)
                        {
                            beam = new BeamRafter(Document, lineMat, line.Length, prop);
                        }
                        else
                        {
                            beam = crease.CreateRafter(Document, lineMat, line.Length, prop);
                        }
                    }
                    else
                    {
                        beam = new BaseNcBeam(Document, lineMat, line.Length, prop);
                    }
                    // The beams are returned unattached. RebuildTree adds them as children.
                    added.Add(beam);
                }
                return added;
            }
            catch (Exception exp)
            {
                Logging.Log(this, exp.StackTrace, LoggingType.Error);
                // Returns null on any failure, so callers must handle a null list.
                return null;
            }
        }

        public override void Insert2DRep(ViewMan2D viewMan)
        {
            // Only the top view gets a 2D representation, and only when the border list exists.
            if ((viewMan != null) && (viewMan is ViewManTopView) && (borderPolyList != null))
            {
                for (int cnt = 0; cnt < borderPolyList.Count; cnt++)
                {
                    Poly3 poly = borderPolyList[cnt];
                    Plane plane = poly.GetPolygonPlane();
                    // A border polygon whose plane is vertical (|normal.z| < 1e-5) would collapse
                    // to a line in the top view, so the front rectangle is drawn in its place.
                    // frontPoly is drawn again for each such polygon.
                    if (Util.Abs(plane.Normal.z) < 1e-05)
                    {
                        viewMan.InsertPoly3Ex(this, new Poly3Ex(frontPoly), new LineProperties(), new FillProperties(), V2DObjectBehaviorFlags.DontTransformStyle | V2DObjectBehaviorFlags.DontUseTransformAlgorithms);
                    }
                    else
                    {
                        viewMan.InsertPoly3Ex(this, new Poly3Ex(poly), new LineProperties(), new FillProperties(), V2DObjectBehaviorFlags.DontTransformStyle | V2DObjectBehaviorFlags.DontUseTransformAlgorithms);
                        // Symbols are drawn together with the first border polygon only, so they
                        // appear once per view. They are skipped when that polygon is vertical.
                        if (cnt == 0)
                        {
                            LineProperties lineProps = new LineProperties();
                            lineProps.LineColor = Color.DarkGray;
                            lineProps.Width = 0.5f;
                            foreach (Poly3 symPoly in symbolPolyList)
                            {
                                // Segments join consecutive points and the polyline is not closed.
                                // A polyline with fewer than 2 points draws nothing.
                                for (int i = 0; i < symPoly.Points.Count - 1; i++)
                                {
                                    viewMan.InsertLineSegment(this, symPoly.Points[i], symPoly.Points[i + 1], lineProps, V2DObjectBehaviorFlags.DontTransformStyle | V2DObjectBehaviorFlags.DontUseTransformAlgorithms);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds no 3D representation.
        /// </summary>
        public override void Insert3DRep(ViewMan3D viewMan)
        {
        }

        public override ISceneNode GetVisualizationObject()
        {
            ISceneNode isn = base.GetVisualizationObject();
            if (isn != null)
            {
                // The area's visualization is made transparent, so it doesn't hide the beams
                // inside it.
                isn.Transparent = true;
            }
            return isn;
        }

        public override void Move(Vector3 translation, bool createUndoEntry)
        {
            // The caches are stored in world coordinates, so a translation is applied to them
            // directly instead of rebuilding. frontPoly must already exist, which means
            // ConstructSolidGeometry has run.
            foreach (Poly3 poly in borderPolyList)
            {
                poly.Translate(translation);
            }
            frontPoly.Translate(translation);
            symbolPolyList.Translate(translation);
            if (visuContainer != null)
            {
                foreach (ColoredLine3 line in visuContainer.Lines3D)
                {
                    line.Line.p1.Translate(translation);
                    line.Line.p2.Translate(translation);
                }
            }
            base.Move(translation, createUndoEntry);
        }

        public override void Transform(Matrix4 matrix, bool createUndoEntry)
        {
            // Applies the same matrix to the world-space caches before the base class transforms
            // the element. frontPoly must be set here as well.
            foreach (Poly3 poly in borderPolyList)
            {
                poly.Transform(matrix);
            }
            frontPoly.Transform(matrix);
            symbolPolyList.Transform(matrix);
            base.Transform(matrix, createUndoEntry);
        }

        /// <summary>
        /// Returns the crease's world matrix. For a trapezoidal dormer crease, the matrix is first
        /// turned so that its axis lies across the side edge of the first roof surface. This is the
        /// same computation that ConstructSolidGeometry does inline. Returns null on failure.
        /// </summary>
        static internal Matrix34 GetCreaseMatrix(BaseRoofCrease crease)
        {
            try
            {
                Matrix34 creaseMat = crease.GetGlobalMatrix();
                if (crease.CreaseProperties.Data.CreaseReference is CyDormerCreaseTrapezoidal)
                {
                    BaseObjectCollList surfaces = crease.FindChildren(typeof(BaseRoofSurface), false);
                    if (surfaces != null)
                    {
                        Matrix34 inverted = Matrix34.Invert(creaseMat);
                        // This step needs at least one roof surface under the crease, because it
                        // reads index 0 without checking the count.
                        BaseRoofSurface main = surfaces[0] as BaseRoofSurface;
                        CyRoofEdge edge = main.RoofSurface.FindEdge(RoofEdgeType.Side);
                        if (edge != null)
                        {
                            BaseRoofShape shape = crease.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
                            double shapeZ = shape.GetLevelZ();
                            Line3 edgeLine = new Line3(edge, edge.P2);
                            // The edge is oriented from its lower point to its higher point, so
                            // the perpendicular turns the same way whichever way the edge is
                            // stored.
                            if (edge.P2.z < edge.z)
                            {
                                edgeLine = new Line3(edge.P2, edge);
                            }
                            edgeLine.Translate(0.0, 0.0, shapeZ);
                            RayXYZ globa = new RayXYZ(true, edgeLine.p1, edgeLine.p2);
                            globa = RayXYZ.TransCoordinates(globa, inverted);
                            // The edge direction turned 90° in XY, (-dy, dx, 0), ignoring its z
                            // component. Example: a local direction of (1, 0, 0.5) gives an axis
                            // of (0, 1, 0).
                            RayXYZ axis1 = new RayXYZ(false, globa.Org, new Vector3(-globa.Dir.y, globa.Dir.x, 0.0));
                            Matrix34 rotMat = Matrix34.FromTwoPoints(axis1.Org, axis1.End);
                            creaseMat = rotMat * creaseMat;
                        }
                    }
                }
                return creaseMat;
            }
            catch (Exception exp)
            {
                Logging.Log(null, exp.StackTrace, LoggingType.Error);
                return null;
            }
        }
        public override void ConstructSolidGeometry()
        {
            try
            {
                // The old visualization is released so the scene shows the geometry rebuilt below.
                if (visualizationObject != null)
                {
                    DisposeVisualizationObject(false);
                }
                symbolPolyList.Clear();
                ClearSolidGeometry();

                if (areaMaterial == null)
                {
                    areaMaterial = SceneManager.CreateBaseMaterial();
                    areaMaterial.BaseColor.CopyValuesFrom(Color.Blue);
                    visualizationMaterials.Add(areaMaterial);
                }

                Poly3 poly3d = null;
                BeamDivideProperties props = DivideProperties;
                ParamFieldDivider div = DivideProperties.Divider;
                double areaStart = div.mStartPos;
                double areaEnd = div.mEndPos;
                // Local y runs from -mOverhang1 to mAreaLen + mOverhang2. Example: mAreaLen 5,
                // mOverhang1 0.5 and mOverhang2 0.3 give -0.5 to 5.3.
                double areaStartZ1 = -div.mOverhang1;
                double areaEndZ1 = div.mAreaLen + div.mOverhang2;
                double suppHeight = div.mSuppHeight;
                // Moves suppHeight to the top face of the beams. Example: mSuppHeight 2.0 and
                // mBeamHeight 0.2 give 2.1 when centred and 2.2 when placed at the bottom, and the
                // line below then puts symbZ2 at the bottom face, 1.9 or 2.0.
                switch (div.mBeamHeightOrientation)
                {
                    case ePlacePosHeightTyp.center:
                        suppHeight += 0.5 * div.mBeamHeight;
                        break;
                    case ePlacePosHeightTyp.bottom:
                        suppHeight += div.mBeamHeight;
                        break;
                }

                // symbZ2 is computed before the crease branch sets suppHeight to 0, so inside a
                // crease the front rectangle runs from 0 down to this earlier value.
                double symbZ2 = suppHeight - div.mBeamHeight;
                Poly3List usePolyList = new Poly3List();

                BaseRoofCrease crease = FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                if (crease != null)
                {
                    // Inside a crease the outline lies on the roof surfaces themselves, so no
                    // support offset is added.
                    suppHeight = 0.0;
                    // get world matrix of BaseRoofCrease
                    Matrix34 creaseMat = crease.GetGlobalMatrix();
                    BaseObjectCollList surfaces = crease.FindRoofSurfaces(false);
                    if (surfaces != null)
                    {
                        Matrix34 inverted = Matrix34.Invert(creaseMat);
                        // The same side-edge turn as in GetCreaseMatrix. The inverse is recomputed
                        // so that the surfaces are read in the turned frame.
                        if (crease.CreaseProperties.Data.CreaseReference is CyDormerCreaseTrapezoidal)
                        {
                            BaseRoofSurface mainSurface = surfaces[0] as BaseRoofSurface;
                            CyRoofEdge edge = mainSurface.RoofSurface.FindEdge(RoofEdgeType.Side);
                            if (edge != null)
                            {
                                BaseRoofShape shape = crease.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
                                double shapeZ = shape.GetLevelZ();
                                Line3 edgeLine = new Line3(edge, edge.P2);
                                if (edge.P2.z < edge.z)
                                {
                                    edgeLine = new Line3(edge.P2, edge);
                                }
                                edgeLine.Translate(0.0, 0.0, shapeZ);
                                RayXYZ globa = new RayXYZ(true, edgeLine.p1, edgeLine.p2);
                                globa = RayXYZ.TransCoordinates(globa, inverted);
                                RayXYZ axis1 = new RayXYZ(false, globa.Org, new Vector3(-globa.Dir.y, globa.Dir.x, 0.0));
                                Matrix34 rotMat = Matrix34.FromTwoPoints(axis1.Org, axis1.End);
                                creaseMat = rotMat * creaseMat;
                                inverted = Matrix34.Invert(creaseMat);
                            }
                        }
                        foreach (IBaseObject obj in surfaces)
                        {
                            BaseRoofSurface roofSurface = obj as BaseRoofSurface;
                            CyRoofSurface surface = roofSurface.GetRoofSurface(inverted);
                            if (surface != null)
                            {
                                usePolyList.Add(surface);
                            }
                        }
                    }
                    // The element transformation is replaced by the crease frame. Later local
                    // coordinates, including those GetBeams uses, then refer to that frame.
                    Transformation.Matrix = new Matrix4(creaseMat);
                }
                // usePolyList can only be filled in the crease branch, so without surfaces the
                // code below builds a flat rectangle at suppHeight.
                if (usePolyList.Count > 0)
                {
                    double minY = 1e99;
                    double maxY = -1e99;
                    foreach (Poly3 poly in usePolyList)
                    {
                        foreach (Vector3 vec in poly.Points)
                        {
                            minY = Util.Min(minY, vec.y);
                            maxY = Util.Max(maxY, vec.y);
                        }
                    }

                    // The y range now comes from the surface points instead of the divider's
                    // length and overhangs.
                    areaStartZ1 = minY;
                    areaEndZ1 = maxY;
                    // A clipping strip between areaStart and areaEnd, padded by 1 beyond the y
                    // extents so that only x is trimmed. Example: surfaces spanning y 0 to 6 give
                    // a strip from y -1 to 7.
                    Poly3 polySurf = new Poly3();
                    polySurf.Points.Add(new Vector3(areaStart, minY - 1.0, 0.0));
                    polySurf.Points.Add(new Vector3(areaEnd, minY - 1.0, 0.0));
                    polySurf.Points.Add(new Vector3(areaEnd, maxY + 1.0, 0.0));
                    polySurf.Points.Add(new Vector3(areaStart, maxY + 1.0, 0.0));
                    Poly3List polys = new Poly3List();
                    polys.Add(polySurf);
                    borderPolyList.Clear();

                    // intersection: poly of BaseRoofSurface and cutting parameter box with polySurf
                    Poly3List inters = Poly3W.Intersection(usePolyList, polys);
                    if (inters != null)
                    {
                        foreach (Poly3 each in inters)
                        {
                            // Results with fewer than 3 points are dropped. The others are raised
                            // by suppHeight and taken into world space.
                            if (each.Points.Count > 2)
                            {
                                each.Translate(0.0, 0.0, suppHeight);
                                each.Transform(Transformation.Matrix);
                                borderPolyList.Add(each);
                            }
                        }
                    }
                }
                else
                {
                    poly3d = new Poly3();
                    poly3d.Points.Add(new Vector3(areaStart, areaStartZ1, suppHeight));
                    poly3d.Points.Add(new Vector3(areaEnd, areaStartZ1, suppHeight));
                    poly3d.Points.Add(new Vector3(areaEnd, areaEndZ1, suppHeight));
                    poly3d.Points.Add(new Vector3(areaStart, areaEndZ1, suppHeight));
                    // When the end lies below the start, the values are swapped and the polygon is
                    // reversed, so the winding is reversed as well and later code sees start ≤
                    // end.
                    if (areaEndZ1 < areaStartZ1)
                    {
                        double swap = areaStartZ1;
                        areaStartZ1 = areaEndZ1;
                        areaEndZ1 = swap;
                        poly3d.Revert();
                    }
                    borderPolyList.Clear();
                    Poly3 borderPoly = poly3d.Clone() as Poly3;
                    borderPoly.Transform(Transformation.Matrix);
                    borderPolyList.Add(borderPoly);

                }
                // calculate front2D poly
                poly3d = new Poly3();
                poly3d.Points.Add(new Vector3(areaStart, 0.0, suppHeight));
                poly3d.Points.Add(new Vector3(areaEnd, 0.0, suppHeight));
                poly3d.Points.Add(new Vector3(areaEnd, 0.0, symbZ2));
                poly3d.Points.Add(new Vector3(areaStart, 0.0, symbZ2));
                poly3d.Transform(Transformation.Matrix);
                frontPoly = poly3d;

                // calculate the structure on the roof surface
                {
                    double sizeX = 0.2, sizeY = 0.4;
                    double length = Util.Abs(areaEndZ1 - areaStartZ1);
                    // Symbols are built only when the y span and the field width are both above
                    // 0.5. Otherwise the list stays empty after the Clear above. The output is
                    // local, so it is transformed into world space next.
                    if ((length > 0.5) && (div.Fieldbroad > 0.5))
                    {
                        symbolPolyList = CreateSymbolPolys(sizeX, sizeY, areaStart, areaEnd,
                            areaStartZ1, areaEndZ1, suppHeight, usePolyList);
                    }
                    symbolPolyList.Transform(Transformation.Matrix);
                }
            }
            catch (Exception e)
            {
                Logging.Log(this, e.StackTrace, LoggingType.Error);
            }
        }

        /// <summary>
        /// Builds one axis at the middle of x1..x2, starting at (x, y1) with a y extent of y2 - y1.
        /// The axis is clipped against each surface, including the holes of CyRoofSurface, and each
        /// clipped piece gives one polyline.
        /// </summary>
        public static Poly3List CreateSymbolPolys(double sizeX, double sizeY,
            double x1, double x2,
            double y1, double y2, double z1,
            Poly3List surfacePolys)
        {
            Poly3List symbPolys = new Poly3List();
            double x = 0.5 * (x1 + x2);
            RayXYZ axis1 = new RayXYZ(x, y1, 0.0, 0.0, y2 - y1, 0.0);
            RayXYZArray axMid = new RayXYZArray();
            axMid.Add(axis1);
            RayXYZArray axInters = new RayXYZArray();
            // When surfacePolys is empty, as in the flat case, no clipped pieces result and the
            // method returns an empty list.
            foreach (Poly3 each in surfacePolys)
            {
                RayXYZArray clippedRays = null;
                if (each is CyRoofSurface roofSurf)
                {
                    clippedRays = AxisClipping.ClippAxisList(axMid, roofSurf, roofSurf.Holes);
                }
                else
                {
                    clippedRays = AxisClipping.ClippAxisList(axMid, each, null);
                }
                if (clippedRays != null)
                {
                    axInters.AddRange(clippedRays);
                }
            }
            foreach (RayXYZ axis in axInters.Rays)
            {
                double s1 = axis.Org.y;
                double s2 = axis.End.y;
                Poly3 poly = new Poly3();
                // Each piece becomes a line with short hooks on opposite sides at its two ends.
                // Example: x = 1, s1 = 0, s2 = 5, sizeX 0.2 and sizeY 0.4 give (1.2, 0.4), (1,
                // 0.2), (1, 4.8), (0.8, 4.6).
                poly.Points.Add(new Vector3(axis.Org.x + sizeX, s1 + sizeY, z1));
                poly.Points.Add(new Vector3(axis.Org.x, s1 + sizeX, z1));
                poly.Points.Add(new Vector3(axis.Org.x, s2 - sizeX, z1));
                poly.Points.Add(new Vector3(axis.Org.x - sizeX, s2 - sizeY, z1));
                symbPolys.Add(poly);
            }

            return symbPolys;
        }

        /// <summary>
        /// Returns the first BeamDivideProperties in objectProps, or null when there is none.
        /// Callers read it without a null check and rely on their catch blocks.
        /// </summary>
        public BeamDivideProperties DivideProperties
        {
            get
            {
                foreach (Object obj in objectProps)
                {
                    if (obj is BeamDivideProperties props)
                    {
                        return props;
                    }
                }
                return null;
            }
        }
    }
}
