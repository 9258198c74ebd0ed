/*
 * Models a planar surface element whose outer polygon and opening polygons are kept in world
 * coordinates and swept into a solid of configurable thickness. The element's SurfaceProperties
 * hold one SurfaceContour per polygon, index-aligned with the first contour group, so index 0 is
 * the outer boundary and later entries describe openings. UpdateOpenings rebuilds the opening
 * polygons from the referenced element (another surface, or a wall plus walls whose side faces are
 * coplanar with this one). ConstructSolidGeometry then moves all polygons into the plane's local
 * frame, builds and cuts the solid, restores them to world space and derives a texture mapping.
 * Move, rotate, reshape, applied dialog data and notifications from the referenced element all
 * lead back into these two steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Wall = Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Materials;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CySolid;
using Brivelin.PrilaZo;
using Brivelin.CyVisu.Public;

namespace Brivelin.PlugIns.SurfaceEditor
{
    /// <summary>
    /// Serialized through GetObjectData and the SerializationInfo constructor, so both must use the
    /// same keys.
    /// </summary>
    [Serializable]
    public class BaseSurface : AECElement, IReshapeable, ICustomTaskProvider
    {
        #region Fields

        /// <summary>
        /// Polygon groups of the surface; only the first group feeds the geometry, with polygon 0
        /// as the outer boundary and polygons 1..n as openings. Most methods index contours[0][0],
        /// so the list must not be empty.
        /// </summary>
        private readonly Poly3ExList contours;
        /// <summary>
        /// 1 normally; -1 when the main constructor finds the surface reaching below its parents'
        /// working plane, which marks new SurfaceContour entries as Inverted.
        /// </summary>
        private readonly int direction = 1;
        /// <summary>
        /// First parent element, resolved from its Guid; openings are taken from it and its
        /// notifications are followed. It is not written by GetObjectData, so it is resolved again
        /// from ReferencedGuids after loading or story insertion.
        /// </summary>
        private BaseObject referencedObject;
        private readonly double rectangleThickness;
        /// <summary>
        /// Used for the coplanarity tests in UpdateOpenings, as the reshape plane and as the
        /// mutation constraint; derived from the outer polygon when it is still null after loading.
        /// </summary>
        private Plane plane;
        /// <summary>
        /// Two points whose span defines the solid's texture mapping; recomputed on every
        /// ConstructSolidGeometry.
        /// </summary>
        private Vector3[] texturMatrix;
        /// <summary>
        /// Selects the legacy texture layout (world-space points lowered to the minimum z); set to
        /// true for data serialized without the texture keys.
        /// </summary>
        private bool oldTextureMatrix;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Creates a 1 x 1 square in the XZ plane (y = 0) with a single outer SurfaceContour that
        /// references no element, so contours[0][0] and dv.Contours[0] both exist.
        /// </summary>
        public BaseSurface()
            : base(null)
        {
            var surfaceProperties = new SurfaceProperties();
            surfaceProperties.Contours.Add(new SurfaceContour(Guid.Empty));

            objectProps.Add(surfaceProperties);
            contours = new Poly3ExList();
            var sourcePoly = new Poly3();
            sourcePoly.Points.Add(new Vector3(0, 0, 0));
            sourcePoly.Points.Add(new Vector3(1, 0, 0));
            sourcePoly.Points.Add(new Vector3(1, 0, 1));
            sourcePoly.Points.Add(new Vector3(0, 0, 1));
            sourcePoly.Closed = true;

            contours.Add(new Poly3Ex(sourcePoly));
        }

        /// <summary>
        /// Stores the given contour list itself rather than a copy. parentElements must not be
        /// null; an empty list means no reference and an outer contour with Guid.Empty.
        /// </summary>
        public BaseSurface(Document doc, Poly3ExList contours, SurfaceProperties props, List<Guid> parentElements, Plane plane)
            : base(doc)
        {
            this.contours = contours;
            if (parentElements.Count > 0)
            {
                this.referencedObject = doc.FindBaseObjectByGuid(parentElements[0]) as BaseObject;
            }

            if (this.referencedObject != null)
            {
                base.AddReferenceTo(referencedObject);
            }

            this.plane = plane;


            // A contour whose normal is near +Z keeps direction 1; any other orientation compares
            // the surface's lowest point with the lowest parent working plane.
            if (contours[0][0].GetPolygonPlane().Normal.NearEqual(Vector3.unitZ))
            {
                direction = 1;
            }
            else
            {
                // The outer polygon is moved into its plane frame; the local y of its lowest point
                // is then compared with a world z height.
                var surfacePoly = new Poly3(contours[0][0]);
                surfacePoly.Transform(contours[0].GetPolygonPlane().CreateInverseMatrix());
                if (parentElements.Count > 0)
                {
                    var parentElement = doc.FindBaseObjectByGuid(parentElements[0]) as BaseObject;
                    // Height starts at the first parent's foil working plane, or the active foil's
                    // when that parent is not found, and is lowered to the lowest working plane
                    // among the other parents; extra parents that are not found are skipped.
                    var height = parentElement != null ? parentElement.Foil.WorkingPlane.PlanePoint.z : CyCore.Application.ActiveFoil.WorkingPlane.PlanePoint.z;
                    if (parentElement != null)
                    {
                        for (var i = 1; i < parentElements.Count; i++)
                        {
                            var secParentElement = doc.FindBaseObjectByGuid(parentElements[i]) as BaseObject;
                            if (secParentElement != null && secParentElement.Foil.WorkingPlane.PlanePoint.z < height)
                                height = secParentElement.Foil.WorkingPlane.PlanePoint.z;          
                        }
                    }

                    var y = surfacePoly.GetPointMin(Util.AxisType.AX_Y).y;
                    // Both sides are rounded to 4 decimals so numeric noise does not flip the
                    // direction; e.g. a lowest local y of 2.5 against a height of 3.0 gives -1,
                    // while 3.00001 against 3.0 keeps 1.
                    if (Util.Round(y, 4) < Util.Round(height, 4))
                    {
                        direction = -1;
                    }
                }
            }
            // Width and Height come from the bounding box of the first group in the outer
            // polygon's plane frame, where Depth is the second in-plane extent.
            var surfaceProperties = new SurfaceProperties(props);
            var newCon = new Poly3Ex(contours[0]);

            var workingPlane = new Plane(contours[0].Contours[0]);

            newCon.Transform(workingPlane.CreateInverseMatrix());
            var mm = newCon.GetBBox();

            surfaceProperties.Width = mm.Width;
            surfaceProperties.Height = mm.Depth;
            surfaceProperties.Materials.CloneOrInstantiateVisuMaterials();
            surfaceProperties.Material.UpdateVisuMaterials(visualizationMaterials);
            objectProps.Add(surfaceProperties);

            // The outer SurfaceContour is added before UpdateOpenings so that opening entries land
            // at indices 1..n, matching the polygon indices.
            var contour = new SurfaceContour(parentElements.Count > 0 ? parentElements[0] : Guid.Empty) {Inverted = direction == -1};
            surfaceProperties.Contours.Add(contour);

            // true lets Insert reshape the outer polygon for matching openings; every other caller
            // passes false.
            UpdateOpenings(true);
        }

        /// <summary>
        /// Copies every contour group through CopyValuesTo and builds a new Plane from the
        /// source's, but shares the referenced object; texturMatrix starts null and is filled by
        /// the next ConstructSolidGeometry.
        /// </summary>
        public BaseSurface(BaseSurface source)
            : base(source)
        {
            contours = new Poly3ExList();
            foreach (var poly in source.contours)
            {
                var newPoly = new Poly3Ex();
                poly.CopyValuesTo(newPoly);
                contours.Add(newPoly);
            }
            
            direction = source.direction;
            oldTextureMatrix = source.oldTextureMatrix;
            rectangleThickness = source.rectangleThickness;
            plane = new Plane(source.plane);
            referencedObject = source.referencedObject;
        }

        /// <summary>
        /// Missing Contours fall back to an empty list; missing texture keys fall back to a null
        /// matrix and the legacy layout.
        /// </summary>
        public BaseSurface(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            direction = info.GetInt32("Direction");
            plane = info.GetValue("Plane", typeof(Plane)) as Plane;

            try
            {
                contours = info.GetValue("Contours", typeof(Poly3ExList)) as Poly3ExList;
            }
            catch
            {
                contours = new Poly3ExList();
            }

            try
            {
                texturMatrix = (Vector3[])info.GetValue("TexturMatrix", typeof(Vector3[]));
                oldTextureMatrix = info.GetBoolean("OldTextureMatrix");
            }
            catch
            {
                texturMatrix = null;
                oldTextureMatrix = true;
            }
		}

        #endregion

        #region Properties

        public Poly3ExList Contours
        {
            get { return contours; }
        }

        public int Direction
        {
            get { return direction; }
        }

        public Plane Plane
        {
			get { return plane; }
			set { plane = value; }
		}

        /// <summary>
        /// Looks up the SurfaceProperties entry in objectProps on each access; its Contours list is
        /// index-aligned with contours[0].Contours.
        /// </summary>
        private SurfaceProperties dv
        {
            get { return objectProps.GetTypedObject(typeof (SurfaceProperties)) as SurfaceProperties; }
        }
        
        #endregion

        /// <summary>
        /// Every modification is accepted.
        /// </summary>
        public override bool IsMutableBy(Modifications modification)
        {
            return true;
        }

        /// <summary>
        /// 2D
        /// </summary>
        public override void Insert2DRep(ViewMan2D viewMan)
        {
            // Top views clear FacesPolys and get a marker at the element's translation before the
            // solid's 2D representation; section views get only the solid; other view types get
            // nothing.
            var position = transformation.ExtractTranslate();

            if (viewMan is ViewManTopView)
            {
                FacesPolys.Clear();
                viewMan.InsertPoint(this, position, MarkerProperties.Default, V2DObjectBehaviorFlags.None);
                InsertSolid2DRep(viewMan, dv.LineProps, ((IMaterialInfo) dv.Material).FillStyle);
            }
            else if (viewMan is ViewManSection)
            {
                InsertSolid2DRep(viewMan, dv.LineProps, ((IMaterialInfo) dv.Material).FillStyle);
            }
        }

        /// <summary>
        /// 3D
        /// </summary>
        /// <param name="viewMan"></param>
        public override void Insert3DRep(ViewMan3D viewMan)
        {
            if (viewMan == null)
                return;

            base.Insert3DRep(viewMan);
        }

        protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
        {
            // The element leaves the views first and is reinserted at the end only if the document
            // still contains it, so a deleted element is not shown again.
            Document.ViewManRemove(this, true);

            base.OnAppliedData(eventArgs);
            // Openings are rebuilt before the solid so that a rebuilt solid cuts the current
            // openings.
            UpdateOpenings(false);

            foreach (IAECMaterial visMat in dv.Materials)
            {
                var material = (AECMaterial) visMat;
                material.UpdateVisuMaterials(visualizationMaterials);
            }

            dv.Material.UpdateVisuMaterials(visualizationMaterials);

            // Missing event data (as from referenced-element notifications) forces a full rebuild;
            // Material only refreshes the visualization, Dimensions rebuilds the solid, and any
            // other reason rebuilds neither.
            if (eventArgs == null || eventArgs.EventArgs == null)
            {
                ConstructSolidGeometry();
                visualizationObject = CreateVisualizationObject();
            }
            else
            {
                switch (eventArgs.EventArgs.Reason)
                {
                    case DialogChangeReason.Material:
                        UpdateVisualizationObject();
                        break;
                    case DialogChangeReason.Dimensions:
                        ConstructSolidGeometry();
                        visualizationObject = CreateVisualizationObject();
                        break;
                }
            }
            if (Document.FindBaseObjectByGuid(ObjectGuid) != null)
                Document.ViewManInsert(this, true);
        }

        /// <summary>
        /// The base moves the transformation; the world-space contours are moved separately, then
        /// the update task rebuilds openings and solid.
        /// </summary>
        public override void Move(Vector3 translation, bool createUndoEntry)
        {
            base.Move(translation, createUndoEntry);
            foreach (var poly in contours)
            {
                poly.Translate(translation);
            }

            mnuUpdateOpeningsTask_Click(null, null);
        }

        /// <summary>
        /// Same sequence as Move, rotating the world-space contours about the given centre and
        /// axis.
        /// </summary>
        public override void Rotate(Vector3 center, Vector3 axis, double angle, bool undo)
        {
            base.Rotate(center, axis, angle, undo);

            foreach (var poly in contours)
            {
                poly.Rotate(center, axis, angle);
            }
            
            mnuUpdateOpeningsTask_Click(null, null);
        }

        public override string GetTypeName(TypeNameCase nameCase)
        {
            switch (nameCase)
            {
                case TypeNameCase.Plural:
                    return ResourceHelper.GetString("strBaseSurfacePlural");
                case TypeNameCase.Genitive:
                    return ResourceHelper.GetString("strBaseSurfaceGenitive");
                default:
                    return ResourceHelper.GetString("strBaseSurfaceSingular");
            }
        }

        /// <summary>
        /// Re-resolves the reference from ReferencedGuids and rebuilds openings and solid.
        /// </summary>
        public override void AfterNewStoryInserted(BStory story)
        {
            base.AfterNewStoryInserted(story);

            if (ReferencedGuids.Count > 0)
            {
                referencedObject = Document.FindBaseObjectByGuid(ReferencedGuids[0]) as BaseObject;
            }

            mnuUpdateOpeningsTask_Click(null, null);
        }

        /// <summary>
        /// The undo copy keeps the Guid, while Clone gives its copy a new one.
        /// </summary>
        public override object CloneUndo()
        {
            return new BaseSurface(this);
        }

        public override object Clone()
        {
            return new BaseSurface(this) { objectGuid = Guid.NewGuid() };
        }

        public override IList PreparePageDialog(CyDialogPageArgs args)
        {
            if (args.PageDialog == null)
                return null;

            args.PageDialog.Text = ResourceHelper.GetString("strBaseSurfaceTitle");

            IList pages = AddDialogPages(args);
            args.PageDialog.DataEventHandling = PageEventHandlingType.DataAcceptOrApply;
            return pages;
        }

        /// <summary>
        /// When the base creates the node lazily, UpdateVisualizationObject runs once to bring the
        /// new node up to date.
        /// </summary>
        public override ISceneNode GetVisualizationObject()
        {
            var lazyCreation = visualizationObject == null;

            ISceneNode result = base.GetVisualizationObject();
            if (lazyCreation)
                UpdateVisualizationObject();

            return result;
        }

        /// <summary>
        /// Rebuilds solids[0] from contours[0]: polygons are moved into the outer polygon's plane
        /// frame, centred in-plane, swept and cut, then returned to world space. The contours are
        /// changed in place, so each path, including exceptions, must restore them;
        /// contoursRestored records whether that happened. dv.Contours needs an entry for each
        /// polygon in contours[0].
        /// </summary>
        public override void ConstructSolidGeometry()
        {
            ClearSolidGeometry();
            if(visualizationObject != null)
                DisposeVisualizationObject(false);

            // Polygons are forced closed so the sweep and the borders work on rings.
            foreach (var poly in contours[0].Contours)
            {
                poly.Closed = true; 
            }

            var pMat = contours[0].GetPolygonPlane().CreateInverseMatrix();

            var polyVec = new Poly3(contours[0][0]);
            polyVec.Transform(pMat);

            // Only x and y of the centre are used, so the shift stays in-plane; e.g. a local
            // centre of (4, 2, 0.3) gives trans (4, 2, 0).
            var centerVec = new Vector3(polyVec.GetCenter());
            var trans = new Vector3(centerVec.x, centerVec.y, 0);

            int i;
            // Every group is transformed, not only the first, so the whole list returns
            // consistently in the restore step.
            for (i = 0; i < contours.Count; i++)
            {
                contours[i].Transform(pMat);
                contours[i].Translate(new Vector3(-trans.x, -trans.y, 0));

            }

            var contoursRestored = false;
            try
            {
                var surfaceProperties = dv;

                for (var j = 0; j < contours[0].Contours.Count; j++)
                {
                    var solid = new Solid();

                    var poly = new Poly2();

                    // Points are flattened to 2D by dropping local z.
                    foreach (Vector3 vec in contours[0][j].Points)
                    {
                        poly.Points.Add(new Vector2(vec.x, vec.y));
                    }

                    poly.Winding = Util.WindingRule.Unknown;
                    poly.Closed = true;

                    // Borders from the matching SurfaceContour are applied while the winding is
                    // Unknown; the source polygon's winding is set again afterwards.
                    SurfaceEditor.ApplyContourBorders(poly, surfaceProperties.Contours[j]);

                    poly.Winding = contours[0][j].Winding;

                    var poly3 = new Poly3(poly);

                    // The outer polygon is swept along its own normal by Thickness, with material
                    // 0's index used for all three face groups.
                    if (j == 0)
                    {
                        var plane = new Plane(poly3);

                        solid.Sweep(poly3,
                                    new Vector3(plane.Normal*surfaceProperties.Thickness),
                                    surfaceProperties.Materials[0].VisuMaterialIndex,
                                    surfaceProperties.Materials[0].VisuMaterialIndex,
                                    surfaceProperties.Materials[0].VisuMaterialIndex);

                        solid.MaterialInfo = dv.Material;

                        solids.Add(solid);
                    }
                    else
                    {
                        // Openings cut only when their SurfaceContour has Create set. The cutter
                        // is forced clockwise, swept Thickness + 1 along z and shifted down 0.5 so
                        // it overhangs both faces; e.g. Thickness 20 gives a cutter from z -0.5 to
                        // 20.5.
                        if (surfaceProperties.Contours[j].Create)
                        {
                            poly3.Winding = Util.WindingRule.ClockWise;
                            solid.Sweep(poly3,
                                        new Vector3(0, 0, surfaceProperties.Thickness + 1),
                                        surfaceProperties.Materials[0].VisuMaterialIndex,
                                        surfaceProperties.Materials[0].VisuMaterialIndex,
                                        surfaceProperties.Materials[0].VisuMaterialIndex);

                            solid.Translate(0, 0, -0.5);
                            solids[0].Difference(solid);
                        }
                    }
                }

                // The local-to-world transform is the centring shift followed by the inverse plane
                // matrix; Offset moves the solid along local z before that transform is applied.
                transformation.Reset();
                transformation.Move(trans);

                solids[0].Translate(new Vector3(0, 0, surfaceProperties.Offset));
                transformation.Transform(pMat.Inverse());
                solids[0].Transform(transformation.Matrix);

                // Width and Height are read while the contours are still in the local frame, so
                // they are in-plane extents.
                var bBox = Contours[0][0].GetBBox();
                surfaceProperties.Width = bBox.Width;
                surfaceProperties.Height = bBox.Depth;

                if (texturMatrix == null)
                {
                    texturMatrix = new Vector3[2];
                }

                // Legacy layout: contours go back to world space first, and the texture points are
                // the min-X and max-X vertices, both set to the minimum world z.
                if(oldTextureMatrix)
                {
                    foreach (Poly3Ex poly3A in Contours)
                    {
                        poly3A.Transform(transformation.Matrix);
                    }
                    contoursRestored = true;

                    texturMatrix[0] = Contours[0][0].GetPointMin(Util.AxisType.AX_X);
                    texturMatrix[0].z = Contours[0][0].GetPointMin(Util.AxisType.AX_Z).z;

                    texturMatrix[1] = new Vector3(Contours[0][0].GetPointMax(Util.AxisType.AX_X));
                    texturMatrix[1].z = Contours[0][0].GetPointMin(Util.AxisType.AX_Z).z;
                }
                else
                {
                    // Current layout: points are taken in the centred local frame at min X and max
                    // X, both set to the minimum local y, then mapped with the inverse plane
                    // matrix.
                    texturMatrix = new Vector3[2];

                    texturMatrix[0] = Contours[0][0].GetPointMin(Util.AxisType.AX_X);
                    texturMatrix[1] = new Vector3(Contours[0][0].GetPointMax(Util.AxisType.AX_X));

                    texturMatrix[0].y = Contours[0][0].GetPointMin(Util.AxisType.AX_Y).y;
                    
                    texturMatrix[1].y = Contours[0][0].GetPointMin(Util.AxisType.AX_Y).y;

                    foreach (var poly3A in Contours)
                    {
                        poly3A.Transform(transformation.Matrix);
                    }
                    contoursRestored = true;

                    texturMatrix[0].Transform(pMat.Inverse());
                    texturMatrix[1].Transform(pMat.Inverse());
                }

                // The two points define the texture axis; its inverted matrix is stored on the
                // solid.
                var matrix = Matrix34.FromTwoPointsInvers(texturMatrix[0], texturMatrix[1]);
                solids[0].TextureMatrixInverted = matrix;

            }
            catch (Exception ex)
            {
                // Errors are only logged. If the normal restore did not run, the contours are
                // returned by undoing the shift and then the plane transform.
                Logging.Log(this, ex.Message);
                if (!contoursRestored)
                {
                    foreach (var restorePoly in contours)
                    {
                        restorePoly.Translate(new Vector3(trans.x, trans.y, 0));
                        restorePoly.Transform(pMat.Inverse());
                    }
                }
            }
        }

        /// <summary>
        /// After loading, the reference is resolved again and a missing plane is derived from the
        /// outer polygon.
        /// </summary>
        public override void OnReconstructReferences()
        {
            base.OnReconstructReferences();

            dv.Material.UpdateVisuMaterials(visualizationMaterials);

            if (ReferencedGuids.Count > 0)
            {       
                referencedObject = Document.FindBaseObjectByGuid(ReferencedGuids[0]) as BaseObject;
            }

            if (plane == null)
            {
                plane = contours[0][0].GetPolygonPlane();
            }
        }

        public override void OnReconstructSolidGeometry()
        {
            base.OnReconstructSolidGeometry();
            ConstructSolidGeometry();
            UpdateVisualizationObject();
        }


        protected override void OnBaseObjectNotification(BaseObjectEventArgs eventArgs)
        {
            base.OnBaseObjectNotification(eventArgs);

            // Only events whose sender is the referenced element are handled.
            if (referencedObject == null || referencedObject.ObjectGuid != eventArgs.Sender.ObjectGuid)
                return;

            switch (eventArgs.Description)
            {
                case BaseObjectEventDescription.ChildInserted:
                case BaseObjectEventDescription.HierarchyChanged:
                    // An inserted opening, or a hierarchy change carrying an opening or no data,
                    // triggers a full reapply with null arguments, which rebuilds openings and
                    // solid.
                    if (eventArgs.Data is BaseOpening || (eventArgs.Description == BaseObjectEventDescription.HierarchyChanged && eventArgs.Data == null))
                        OnAppliedData(null);
                    break;
                case BaseObjectEventDescription.Move:
                    // Follows the referenced element's translation without its own undo entry;
                    // Data must be a Vector3.
                    Move((Vector3)eventArgs.Data, false);
                    break;
                case BaseObjectEventDescription.Rotate:
                    var rotData = eventArgs.Data as BaseObjectEventDataRotated;
                    if (rotData == null)
                        break;

                    // Rotation data of the wrong type is ignored.
                    Rotate(rotData.Center, rotData.Axis, rotData.Angle, false);
                    break;
            }
        }

        

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Keys must match the SerializationInfo constructor; referencedObject is not written
            // and comes back from ReferencedGuids.
            info.AddValue("Contours", contours);
            info.AddValue("Direction", direction);
            info.AddValue("Plane", plane);

            info.AddValue("TexturMatrix", texturMatrix);
            info.AddValue("OldTextureMatrix", oldTextureMatrix);
		}

        /// <summary>
        /// Rebuilds the opening polygons and their SurfaceContour entries from scratch. Old opening
        /// entries are set aside so an opening found again, matched by RefGuid, keeps its settings;
        /// entries for openings no longer found are dropped. Both lists must already hold the outer
        /// entry.
        /// </summary>
        public void UpdateOpenings(bool createSurface)
        {
            var surfaceProps = dv;
            var openingInfos = new List<SurfaceContour>();


            for (var i = 1; i < surfaceProps.Contours.Count; ++i)
            {
                var info = surfaceProps.Contours[i];
                openingInfos.Add(new SurfaceContour(info));
            }

            // Both lists are cut back to the outer entry so the re-added openings stay
            // index-aligned.
            contours[0].Contours.RemoveRange(1, contours[0].Contours.Count - 1);
            surfaceProps.Contours.RemoveRange(1, surfaceProps.Contours.Count - 1);

            UpdateOpenings(referencedObject as IAECElement, createSurface, openingInfos);

            // For walls, openings in other walls lying in the same plane also count.
            var baseWall = referencedObject as BaseWall;
            if (baseWall == null)
                return;

            // Scans each wall on each foil of each story; a wall qualifies when the first
            // side-face polygon (queried with false, then true) has a normal near-equal to this
            // plane's and a D equal after rounding to 4 decimals, e.g. 3.00004 matches 3.0.
            var otherWalls = new List<BaseWall>();
            BEnvironment env = AECManager.GetEnvironment(Document);
            foreach (BBuilding building in env.Buildings)
            {
                foreach (BStory story in building.Stories)
                {
                    foreach (var tempFoil2 in story.Foils.BaseObjectList)
                    {
                        var tempFoil = (BFoil) tempFoil2;
                        for (var i = 0; i < tempFoil.BaseObjectList.Count; i++)
                        {
                            var wall = tempFoil.BaseObjectList[i] as BaseWall;
                            if (wall == null || wall.ObjectGuid == baseWall.ObjectGuid)
                                continue;

                            // Walls whose face query throws are skipped silently.
                            try
                            {
                                var wallPolys = wall.GetWallSideFacePolys(0, 0, false);

                                Plane plane = wallPolys.Count > 0 ? wallPolys[0].GetPolygonPlane() : null;

                                if (plane != null && plane.Normal.NearEqual(this.plane.Normal))
                                {
                                    var intDist = Util.Round(this.plane.D, 4);

                                    if (intDist.Equals(Util.Round(plane.D, 4)))
                                    {
                                        otherWalls.Add(tempFoil.BaseObjectList[i] as BaseWall);
                                        continue;
                                    }
                                }

                                wallPolys = wall.GetWallSideFacePolys(0, 0, true);

                                if (wallPolys.Count > 0)
                                {
                                    plane = wallPolys[0].GetPolygonPlane();

                                    if (plane.Normal.NearEqual(this.plane.Normal))
                                    {
                                        var intDist = Util.Round(this.plane.D, 4);

                                        if (intDist.Equals(Util.Round(plane.D, 4)))
                                        {
                                            otherWalls.Add(tempFoil.BaseObjectList[i] as BaseWall);
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }

            // Each wall side whose normal matches this plane's adds that wall's openings again, so
            // a qualifying wall is processed once per matching side.
            foreach (BaseWall wall in otherWalls)
            {
                foreach (Wall.WallSide wallSide in wall.WallSides)
                {
                   Vector3 normal= wallSide.GetNormal();
                   if (normal != null && normal.NearEqual(plane.Normal))
                   {
                       UpdateOpenings(wall, false, openingInfos);
                   }
                }
            }
        }

        /// <summary>
        /// Appends opening polygons and their SurfaceContour entries. When the referenced object is
        /// itself a surface, its openings are copied whatever elem is; otherwise elem's BaseOpening
        /// children are used.
        /// </summary>
        private void UpdateOpenings(IAECElement elem, bool createSurface, List<SurfaceContour> openingInfos)
        {
            var surface = referencedObject as BaseSurface;
            if (surface != null)
            {
                if (surface.Contours[0].ContourCount > 1)
                {
                    // Own contours go into their plane frame and each source opening into the
                    // source surface's plane frame; own points are tested with z set to 0.
                    Matrix4 matrix = Contours[0].GetPolygonPlane().CreateInverseMatrix();
                    Contours[0].Transform(matrix);
                    var matrixOpening = surface.Contours[0].GetPolygonPlane().CreateInverseMatrix();

                    for (var index = 1; index < surface.Contours[0].Contours.Count; index++)
                    {
                        var openingPoly = new Poly3(surface.Contours[0].Contours[index]);
                        openingPoly.Transform(matrixOpening);

                        // An opening is taken when any own outer vertex lies inside it or, failing
                        // that at the last vertex, when any of its vertices lies inside the outer
                        // polygon; each opening is added at most once.
                        for (var i = 0; i < Contours[0][0].PointCount; i++)
                        {
                            bool isNotInside = false;
                            Vector3 pp = Contours[0][0].Points[i];
                            var isNotInPolygon = new Vector3(pp.x, pp.y, 0);
                            if (!openingPoly.IsPointInside(isNotInPolygon, true, false))
                            {
                                if (i != Contours[0][0].PointCount - 1)
                                    continue;

                                foreach (Vector3 pass in openingPoly.Points)
                                {
                                    if (Contours[0][0].IsPointInside(pass, true, false))
                                    {
                                        Contours[0].Contours.Add(openingPoly);
                                        UpdateOpenings(surface.dv.Contours[index].RefGuid, openingInfos);
                                        isNotInside = true;
                                        break;
                                    }
                                }
                                break;
                                }
                            Contours[0].Contours.Add(openingPoly);
                            UpdateOpenings(surface.dv.Contours[index].RefGuid, openingInfos);
                            break;
                       }
                    }
                    // Copied openings joined the group while it was in the local frame, so this
                    // inverse transform moves them into world space with it.
                    Contours[0].Transform(matrix.Inverse());
                }
                // Surface references never fall through to the child scan.
                return;
            }

            if (elem == null || elem.Children.Count <= 0)
                return;

            
            foreach (AECElement child in elem.Children)
            {
                var opening = child as BaseOpening;
                if (opening != null)
                {
                    // The inner contour is placed by rotating it about X and Z by the opening's
                    // stored angles and translating it by the opening's translation.
                    var location = opening.GetOpeningPoly3(BaseOpening.OpeningContourType.Inner);
                    if (location != null)
                    {
                        location.Rotate(Vector3.zeroVector, Vector3.unitX, opening.RefNormalRotationXY);
                        location.Rotate(Vector3.zeroVector, Vector3.unitZ, opening.RefNormalRotationZ);

                        Vector3 translate = opening.Transformation.ExtractTranslate();
                        location.Translate(translate);
                        Plane openingPlane = location.GetPolygonPlane();

                        // Only openings parallel to this plane, facing either way, are considered.
                        if (openingPlane.Normal.NearEqual(plane.Normal) || openingPlane.Normal.NearEqual(plane.Normal*-1))
                        {
                            bool found = false;

                            // Overlap is tested in three stages: an opening vertex inside the
                            // outer polygon, an outer vertex inside the opening, then intersecting
                            // bounding boxes in the outer polygon's centred plane frame.
                            for (int i = 0; i<location.Points.Count;i ++)
                            {
                                Vector3 po = location.Points[i];

                                if (contours[0][0].IsPointInside(po, true, true))
                                {
                                    // With createSurface, Insert is tried only when the match
                                    // happened at the first vertex.
                                    if (createSurface && i == 0)
                                    {
                                        Insert(location);
                                    }
                                    found = true;
                                    break;
                                }
                            }

                            if(!found)
                            {
                                for (int i = 0; i < contours[0][0].Points.Count; i++)
                                {
                                    Vector3 po = contours[0][0].Points[i];

                                    if (location.IsPointInside(po, true, true))
                                    {
                                        if (createSurface && i == 0)
                                        {
                                            Insert(location);
                                        }
                                        found = true;
                                        break;
                                    }
                                }
                            }

                            if (!found)
                            {
                                Matrix4 matrixOuter = contours[0].GetPolygonPlane().CreateInverseMatrix();

                                var selfPoly = new Poly3(contours[0][0]);
                                selfPoly.Transform(matrixOuter);

                                Vector3 centerOuter = new Vector3(selfPoly.GetCenter());
                                Vector3 centerOuterU = new Vector3(centerOuter.x, centerOuter.y, 0);

                                selfPoly.Translate(-centerOuterU);

                                var outerPoly2 = new Poly2();
                                foreach (Vector3 pp in selfPoly.Points)
                                {
                                    outerPoly2.Points.Add(new Vector2(pp.x, pp.y, 0));
                                }


                                Poly3 pppppp = new Poly3(location);
                                pppppp.Transform(matrixOuter);

                                pppppp.Translate(-centerOuterU);

                                var outerPoly = new Poly2();

                                foreach (Vector3 pp in pppppp.Points)
                                {
                                    outerPoly.Points.Add(new Vector2(pp.x, pp.y, 0));
                                }

                                // Both argument orders of the bounding-box test are tried.
                                found = outerPoly.GetBBox().Intersect(outerPoly2.GetBBox());

                                if (!found)
                                    found = outerPoly2.GetBBox().Intersect(outerPoly.GetBBox());
                            }

                            if (found)
                            {
                                // The matching SurfaceContour is reused or created by the
                                // opening's Guid.
                                contours[0].Contours.Add(new Poly3(location));
                                UpdateOpenings(opening.ObjectGuid, openingInfos);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends the SurfaceContour for this Guid, reusing the first saved entry with the same
        /// RefGuid or creating an inner contour inverted like the surface.
        /// </summary>
        private void UpdateOpenings(Guid guid,  List<SurfaceContour> openingInfos)
        {
            var guidCopy = guid;
            SurfaceProperties surfaceProperties = dv;
            SurfaceContour info = openingInfos.Find(delegate(SurfaceContour element)
                                                        {
                                                            return element.RefGuid == guidCopy;
                                                        });
            if (info == null)
                {
                    info = new SurfaceContour(guidCopy) {InnerContour = true, Inverted = direction == -1};
                }

            surfaceProperties.Contours.Add(info);
        }

        /// <summary>
        /// Called after the caller found vertex 0 of poly inside the outer polygon; returns at the
        /// first later vertex outside it. When all lie inside, the outer polygon becomes the first
        /// result of a Difference clip of poly (first argument) and the outer polygon (second),
        /// both in the plane frame and rounded to 5 decimals.
        /// </summary>
        private void Insert(Poly3 poly)
        {
                for (var i = 1; i < poly.Points.Count; i++)
                {
                    if (!contours[0][0].IsPointInside(poly.Points[i], true, true))
                        return;

                    if (i == poly.Points.Count - 1)
                    {
                        Matrix4 matrix = contours[0].GetPolygonPlane().CreateInverseMatrix();

                        var poly2 = new Poly2();

                        contours[0].Transform(matrix);
                        foreach (Vector3 vec in contours[0][0].Points)
                        {
                            poly2.Points.Add(new Vector2(Util.Round(vec.x, 5), Util.Round(vec.y, 5)));
                        }

                        poly.Transform(matrix);

                        var outerPoly = new Poly2();

                        foreach (Vector3 vec in poly.Points)
                        {
                            outerPoly.Points.Add(new Vector2(Util.Round(vec.x, 5), Util.Round(vec.y, 5)));
                        }

                        Poly2List list = Poly2Clipper.Clip(Poly2Clipper.OperationType.Difference, outerPoly, poly2);

                        // With several pieces, those whose area rounds to 0 at 4 decimals are
                        // dropped; the index steps back after each removal so no piece is skipped.
                        if (list.Count > 1)
                        {
                            for (int i3 = 0; i3 < list.Count; i3++)
                            {
                                var aaaa = list[i3];
                                if (Util.Round(aaaa.Area, 4) == 0)
                                {
                                    list.RemoveAt(i3--);
                                }
                            }
                        }

                        // If several remain, each further piece is clipped by Difference against
                        // the first, and list is replaced by each result.
                        if (list.Count > 1)
                        {
                            for (int i3 = 1; i3 < list.Count; i3++)
                            {
                                var aaaa = list[i3];
                                list = Poly2Clipper.Clip(Poly2Clipper.OperationType.Difference, aaaa, list[0]);
                            }
                        }

                        // The first piece loses duplicate and redundant points before becoming the
                        // new outer polygon at local z 0.
                        list[0].RemoveDuplicates();
                        
                        list[0].RemoveUnnecessaryPoints();

                        var vglPoly = list[0];
                        vglPoly.RemoveUnnecessaryPoints();
                        vglPoly.RemoveDuplicates();

                        Contours[0][0] = new Poly3();

                        foreach (Vector2 vec in vglPoly.Points)
                        {
                            Contours[0][0].Points.Add(new Vector3(vec.x, vec.y, 0));
                        }

                        // Both the contours and poly are returned to world space.
                        contours[0].Transform(matrix.Inverse());
                        poly.Transform(matrix.Inverse());
                    }
                }
            
        }

        #region ICustomTaskProvider Members

        public bool AddCustomTasks(CustomTaskList customTasks)
        {
            // Offers one task running the same rebuild used after move, rotate and story
            // insertion.
            if (customTasks == null)
            {
                throw new BaseArgumentNullException("customTasks");
            }

            customTasks.Add(new CustomTask(ResourceHelper.GetString("mnuUpdateOpenings"),
                                           mnuUpdateOpeningsTask_Click, Shortcut.None));

            return true;
        }

        #endregion

        /// <summary>
        /// Rebuilds openings and solid with view managers disabled and the element removed from
        /// them, then reinserts it; the finally block re-enables view managers even if the rebuild
        /// throws, but only when DisableAllViewMans returned true.
        /// </summary>
        private void mnuUpdateOpeningsTask_Click(object sender, EventArgs e)
        {
            bool enableAllAfterwards = objectDocument.DisableAllViewMans(ViewManEnableToggleFlags.RecreateModels);
            try
            {
                objectDocument.ViewManRemove(this, false);
                UpdateOpenings(false);
                ConstructSolidGeometry();
                objectDocument.ViewManInsert(this, false);
            }
            finally
            {
                if (enableAllAfterwards)
                    objectDocument.EnableAllViewMans(true);
            }
        }


        #region IReshapeable Members

        public bool IsModifiableBy(ReshapeModifications modification)
        {
            return true;
        }

        public IGeo3D GeometricData
        {
            // Reshape tools edit the outer polygon directly.
            get { return Contours[0][0]; }
        }

        public Plane ReshapePlane
        {
            get { return plane; }
        }

        /// <summary>
        /// The new geometry replaces the outer polygon and must be a Poly3; openings and solid are
        /// then rebuilt.
        /// </summary>
        public override void Reshape(BaseObjectEventDataReshaped reshapeData, bool createUndoEntry)
        {
            base.Reshape(reshapeData, createUndoEntry);
            Contours[0][0] = reshapeData.newGeo as Poly3 ;
            UpdateOpenings(false);
            ConstructSolidGeometry();
        }
        #endregion

        #region IToggleable Members

        /// <summary>
        /// Each offset points from a vertex to the outer polygon's centre; e.g. a 2 x 2 square
        /// centred at the origin gives the vertex (1, 1) an offset of (-1, -1).
        /// </summary>
        public override bool AddToggleOffsets(Vector3List toggleOffsets, Modifications modification)
        {
            Vector3 center = contours[0][0].GetCenter();

            foreach (Vector3 point in contours[0][0].Points)
            {
                toggleOffsets.Add(center - point);
            }

            return true;
        }

        /// <summary>
        /// Move, reshape, copy and array are confined to the surface plane; other modifications use
        /// the base constraint.
        /// </summary>
        public override ToolConstraint GetMutationConstraint(Tool tool, Modifications modification)
        {
            if (FlagSet.AnyFlagsSet(modification, Modifications.Move | Modifications.Reshape | Modifications.Copy | Modifications.Array))
            {
                return new ToolConstraintPlane(plane);
            }
            return base.GetMutationConstraint(tool, modification);
        }

        #endregion
    }
}
