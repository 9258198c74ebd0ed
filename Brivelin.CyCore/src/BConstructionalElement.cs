using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Serialization;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.Collections;

using System.Runtime;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CySolid;
using Brivelin.CySolid.Collections;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.V2D;

namespace Brivelin.CyCore
{
    /// <summary>
    /// Je nach Ansicht ein drahtmodell, schnittmodell oder Normalansicht.
    /// </summary>
    [Serializable]
    public abstract class BConstructionalElement : BaseObject, IToggleOffsetProvider, IMutatorTarget
    {
        #region fields

        /// <summary>
        /// Geometrie des Objects
        /// </summary>
        protected SolidCollList solids;

        /// <summary>
        /// polygone, die die solids umschliessen, falls
        /// solids nicht verwendbar sind.
        /// </summary>
        protected Poly3ExList solidFacePolys;

        // mutator

        /// <summary>
        /// Kann mehrmals vertreten sein.
        /// </summary>
        private IList<IMutatorObject> mutatorReferences;

        /// <summary>
        /// Z.B. Bohrung nach Spiegelung
        /// </summary>
        private bool hasBeenMutated = false;

        // visual

        /// <summary>
        /// Darstellung
        /// </summary>
        protected ISceneNode visualizationObject;

        /// <summary>
        /// Materialien für die Visualisierung
        /// </summary>
        protected MaterialList visualizationMaterials;

        /// <summary>
        /// Material GUIDs read by the deserialization constructor and resolved into
        /// visualizationMaterials in OnReconstructReferences. GetObjectData refills this list from
        /// the live materials, so between those two calls it can be out of date.
        /// </summary>
        private GuidCollList materialGuids;

        private bool disposed = false;

        #endregion fields

        #region events
        /// <summary>
        /// Occurs when the transparency of the visualization object has been changed.
        /// </summary>
        public event EventHandler TransparentVisualizationChanged;

        #endregion events

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BConstructionalElement"/> class.
        /// </summary>
        /// <param name="doc">The doc.</param>
        protected BConstructionalElement(Document doc)
            : base(doc)
        {
            // Solids, face polygons and materials start empty here. The visualization node is only
            // built on demand by GetVisualizationObject.
            solids = new SolidCollList();
            solidFacePolys = new Poly3ExList();
            visualizationMaterials = new MaterialList();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BConstructionalElement"/> class.
        /// </summary>
        /// <param name="source">The source.</param>
        protected BConstructionalElement(BConstructionalElement source)
            : base(source)
        {
            // The source's lists are copied instead of shared, so later changes to the copy do not
            // reach the source. The scene node is never taken over, and the copy builds its own
            // node when it is first asked for one.
            if (source.solids != null)
            {
                this.solids = source.solids.Copy();
            }

            if (source.solidFacePolys != null)
            {
                this.solidFacePolys = source.solidFacePolys.Copy();
            }

            if (source.visualizationMaterials != null)
            {
                this.visualizationMaterials = source.visualizationMaterials.Copy();
            }
            this.visualizationObject = null;
        }

        /// <summary>
        /// recreates a new instance on base of serialized data
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected BConstructionalElement(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // Geometry is not serialized. The solids stay empty until OnReconstructSolidGeometry
            // or ConstructSolidGeometry fills them.
            this.solids = new SolidCollList();
            this.solidFacePolys = new Poly3ExList();
            // The materials cannot be resolved yet. The GUIDs are held until
            // OnReconstructReferences looks them up in the SceneManager.
            this.materialGuids = (GuidCollList)info.GetValue("MaterialGuids", typeof(GuidCollList));
            this.visualizationObject = null;
        }

        #endregion constructors

        #region destructors

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="BConstructionalElement"/> is reclaimed by garbage collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The try/finally makes sure base.Dispose still runs when disposing the node, the
            // materials or a solid throws.
            try
            {
                if (!this.disposed)
                {
                    if (disposing)
                    {
                        // Passing true unlocks the materials while the node is disposed, so they
                        // can go along with it.
                        this.DisposeVisualizationObject(true);
                        if (visualizationMaterials != null)
                        {
                            for (int i = 0; i < visualizationMaterials.Count; i++)
                            {
                                if (visualizationMaterials[i] != null)
                                {
                                    // The materials are held with LockDispose set. It has to be
                                    // cleared first, otherwise DisposeMaterial would keep them
                                    // alive.
                                    visualizationMaterials[i].LockDispose = false;
                                    SceneManager.DisposeMaterial(visualizationMaterials[i]);
                                    visualizationMaterials[i] = null;
                                }
                            }
                            visualizationMaterials = null;
                        }
                        foreach (Solid solid in solids)
                        {
                            solid.Dispose();
                        }
                    }
                    // Set even when disposing is false, so a second call will skip all cleanup.
                    this.disposed = true;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        #endregion destructors

        #region methods

        /// <summary>
        /// updates all (optional) modified data.
        /// this should be called only in the EventManager for postponed updates.
        /// </summary>
        public override void UpdateModified(BaseObjectEventArgs eventArgs)
        {
        }

        /// <summary>
        /// Deletes the object by adding
        /// it to the undo/redo.
        /// </summary>
        public override void Delete(bool createUndoEntry)
        {
            base.Delete(createUndoEntry);
            // Runs after base.Delete, so the solids are disposed and the list is emptied once the
            // delete has been handled.
            this.ClearSolidGeometry();
        }

        /// <summary>
        /// Specifies if the object is mutable by a specified <see cref="Modifications"/> type.
        /// </summary>
        /// <returns>True, if the object is mutable by the given <see cref="Modifications"/> type.</returns>
        public override bool IsMutableBy(Modifications modification)
        {
            return true;
        }

        /// <summary>
        /// Verschiebt das Objekt
        /// um die angegebenen Werte.
        /// </summary>
        /// <param name="translation">Verschiebungsvektor</param>
        public override void Move(Vector3 translation, bool createUndoEntry)
        {
            // Every transform keeps three things in step: the solids, the cached face polygons and
            // the scene node. If one of them is skipped, the plan view, the section view and the
            // 3D view show different positions.
            base.Move(translation, createUndoEntry);
            foreach (Solid solid in solids)
            {
                solid.Translate(translation);
            }
            foreach (Poly3Ex poly in solidFacePolys)
            {
                poly.Translate(translation);
            }
            // The node is moved directly rather than rebuilt, so a cached node stays valid after
            // the move.
            if (this.visualizationObject != null)
            {
                this.visualizationObject.TransformControl.MoveBy(translation);
            }
        }

        /// <summary>
        /// Dreht das Objekt um die angegeben Achse
        /// um center als Mittelpunkt.
        /// </summary>
        /// <param name="center">the axis center</param>
        /// <param name="axis">the rotation axis</param>
        /// <param name="angle">the angle (RAD)</param>
        public override void Rotate(Vector3 center, Vector3 axis, double angle, bool createUndoEntry)
        {
            base.Rotate(center, axis, angle, createUndoEntry);
            foreach (Solid solid in solids)
            {
                solid.Rotate(center, axis, angle);
            }
            foreach (Poly3Ex poly in solidFacePolys)
            {
                poly.Rotate(center, axis, angle);
            }
            if (this.visualizationObject != null)
            {
                this.visualizationObject.TransformControl.Rotate(center, axis, angle);
            }
        }

        /// <summary>
        /// Mirrors the object about the specified plane.
        /// </summary>
        public override void Mirror(Vector3 center, Vector3 axis, bool createUndoEntry)
        {
            // Only the base object is mirrored. Solids, face polygons and the node are left as
            // they are here.
            base.Mirror(center, axis, createUndoEntry);
        }

        /// <summary>
        /// Mirrors the object about the specified plane.
        /// </summary>
        public override void Mirror(Plane plane, bool createUndoEntry)
        {
            base.Mirror(plane, createUndoEntry);
        }

        /// <summary>
        /// Transforms the object about the specified matrix.
        /// </summary>
        public override void Transform(Matrix4 matrix, bool createUndoEntry)
        {
            base.Transform(matrix, createUndoEntry);
            foreach (Solid solid in solids)
            {
                solid.Transform(matrix);
            }
            foreach (Poly3Ex poly in solidFacePolys)
            {
                poly.Transform(matrix);
            }
            if (this.visualizationObject != null)
            {
                // The node's current transform is read, the matrix is applied to it, and it is
                // written back. The matrix is combined with what is there rather than replacing
                // it.
                Transform3D t = this.visualizationObject.TransformControl.GetTransform();
                t.Transform(matrix);
                this.visualizationObject.TransformControl.SetTransform(t);
            }
        }

        /// <summary>
        /// Fügt die 2D-Darstellung des Solids ins übergebene
        /// ViewManSCView.
        /// </summary>
        /// <param name="viewMan"></param>
        public override void Insert2DRep(ViewMan2D viewMan)
        {
            // we want this for overrides
            if (this.IsInvisibleByMutator())
            {
                return;
            }

            try
            {
                // Top views default to a hatched fill, and all other views use the plain default
                // fill.
                FillProperties defaultFillStyle = viewMan is ViewManTopView ? FillProperties.DefaultHatch : FillProperties.Default;
                this.InsertSolid2DRep(viewMan, LineProperties.Default, defaultFillStyle);
            }
            catch (Exception e)
            {
                // Errors are only logged, so one faulty element does not stop the whole view from
                // being drawn.
                Logging.Log(this, e);
            }
        }

        /// <summary>
        /// Inserts the solid2 D rep.
        /// </summary>
        /// <param name="viewMan">The view man.</param>
        /// <param name="lineProperties">The line style.</param>
        /// <param name="fillProperties">The fill style.</param>
        protected void BConstructionalElementInsertSolid2DRep(ViewMan2D viewMan, LineProperties lineProperties, FillProperties fillProperties)
        {
            try
            {
                // In a section view each solid is drawn on its own, filled with its own material
                // fill. The lineProperties given are used, but the fillProperties argument is
                // ignored here.
                if (viewMan is ViewManSection)
                {
                    ViewManSection vms = viewMan as ViewManSection;
                    // filled objects on section views
                    FillProperties fillProps;
                    foreach (Solid solid in solids)
                    {
                        this.GetSolidFillProperties(solid, out fillProps);
                        vms.InsertSolid(this, solid, lineProperties, fillProps, V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable, drawingPriority);
                    }
                    return;
                }

                // The face polygons are built lazily from the solids and then cached. Any code
                // that changes the solids must clear solidFacePolys, or the plan will keep showing
                // the old outline.
                if (solidFacePolys.Count <= 0)
                {
                    foreach (Solid solid in solids)
                    {
                        solidFacePolys.AddRange(solid.FacesPolys());
                    }
                }

                viewMan.InsertPoly3ExList(this, solidFacePolys, lineProperties, fillProperties, V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable, drawingPriority);

            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            }
        }

        /// <summary>
        /// Inserts the solid2 D rep.
        /// </summary>
        /// <param name="viewMan">The view man.</param>
        /// <param name="lineProperties">The line properties.</param>
        /// <param name="fillProperties">The fill properties.</param>
        public virtual void InsertSolid2DRep(ViewMan2D viewMan, LineProperties lineProperties, FillProperties fillProperties)
        {
            // we want this for overrides
            if (this.IsInvisibleByMutator())
            {
                // Checked again here because subclasses can call this method without going through
                // Insert2DRep.
                return;
            }
            this.BConstructionalElementInsertSolid2DRep(viewMan, lineProperties, fillProperties);
        }

        /// <summary>
        /// Fügt die 3D-Darstellung des Solids ins übergebene
        /// ViewManSCView.
        /// </summary>
        /// <param name="viewMan"></param>
        public override void Insert3DRep(ViewMan3D viewMan)
        {
            // we want this for overrides
            if (this.IsInvisibleByMutator())
            {
                return;
            }

            try
            {
                // Builds the node if there is none, so inserting into a 3D view always produces
                // the visualization as needed.
                ISceneNode node = this.GetVisualizationObject();
                if (node != null)
                {
                    // The selection and highlight state is copied onto the node every time it is
                    // inserted, because the cached node may be out of date.
                    node.Selected = objectSelected;
                    node.Highlighted = objectHighlighted;
                    viewMan.InsertVisualizationObject(this, node);
                }
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
            }
        }

        /// <summary>
        /// Updates the representation.
        /// </summary>
        /// <param name="viewMan">The view man.</param>
        public override void UpdateRepresentation(ViewMan viewMan)
        {
            base.UpdateRepresentation(viewMan);
            // The node is dropped but its materials are kept. The next Insert3DRep rebuilds the
            // node with the same materials.
            this.DisposeVisualizationObject(false);
        }

        /// <summary>
        /// Called after the references were reconstructed.
        /// </summary>
        public override void OnReconstructReferences()
        {
            // This replaces the material list completely. It relies on materialGuids having been
            // set by the deserialization constructor; if it is null, the Count check throws.
            base.OnReconstructReferences();
            // Vis. Materialien
            this.visualizationMaterials = new MaterialList();

            // When no GUIDs were stored, one base material is created so that the solids always
            // have a material to render with.
            if (this.materialGuids.Count > 0)
            {
                foreach (Guid materialGuid in this.materialGuids)
                {
                    // GUIDs are fixed up before the lookup, so references stay valid after GUIDs
                    // have been remapped on load. A material that cannot be found is skipped
                    // without any message.
                    IMaterial material = SceneManager.FindMaterial(Brivelin.PrilaZo.Serialization.Util.GetFixedUpGuid(materialGuid));
                    // has to bee there
                    if (material != null)
                    {
                        // Locked so that disposing one element's node does not dispose a material
                        // other elements may be using.
                        material.LockDispose = true;
                        this.visualizationMaterials.Add(material);
                    }
                }
            }
            else
            {
                IMaterial defaultMaterial = SceneManager.CreateBaseMaterial();
                defaultMaterial.LockDispose = true;
                this.visualizationMaterials.Add(defaultMaterial);
            }

        }

        /// <summary>
        /// Creates the visualization object.
        /// </summary>
        /// <returns></returns>
        public virtual ISceneNode CreateVisualizationObject()
        {
            // make sure that we start with a fresh visualization object
            this.DisposeVisualizationObject(false);
            // Disposing first makes sure GetVisualizationObject builds a new node instead of
            // returning the cached one.
            return this.GetVisualizationObject();
        }

        /// <summary>
        /// Return the visualization object.
        /// </summary>
        /// <returns></returns>
        public virtual ISceneNode GetVisualizationObject()
        {
            // The node is built once, with one child per solid, and then cached until
            // DisposeVisualizationObject clears it. Solids added later do not appear until that
            // happens.
            if (this.visualizationObject == null)
            {
                IGroupNode visObject = SceneManager.CreateGroupNode();
                // The group node carries the element's GUID, which ties picks in the scene back to
                // this object.
                visObject.GUID = this.ObjectGuid;
                foreach (Solid solid in this.solids)
                {
                    ISceneNode curVisNode = solid.VisualizationObject(this.VisualizationMaterials);
                    visObject.AddChild(curVisNode);
                }
                this.visualizationObject = visObject;
                visObject.Selectable = true;
                // Locked so the scene manager does not dispose the node by itself.
                // DisposeVisualizationObject unlocks it before it is released.
                visObject.LockDispose = true;
            }
            return this.visualizationObject;
        }

        /// <summary>
        /// Disposes the visualization object and, if requested, its materials.
        /// </summary>
        public virtual void DisposeVisualizationObject(bool disposeVisualizationMaterials)
        {
            // Nothing happens when there is no node. In that case the materials are never
            // unlocked, not even when disposeVisualizationMaterials is true.
            if ((this.visualizationObject != null) && (this.visualizationMaterials != null))
            {
                foreach (IMaterial material in this.visualizationMaterials)
                {
                    // The materials' lock is set to the opposite of the request. Materials that
                    // are kept stay locked, so disposing the node leaves them alone, and only
                    // requested ones are let go with it.
                    material.LockDispose = !disposeVisualizationMaterials;
                }
                this.visualizationObject.LockDispose = false;
                SceneManager.DisposeSceneNode(this.visualizationObject);
                this.visualizationObject = null;
                //if we dispose the visualizationObject, we need to re-create the materials 
                if (disposeVisualizationMaterials)
                {
                    // The list is emptied but not refilled. After this call, a new node has no
                    // materials until OnReconstructReferences or a subclass adds some.
                    visualizationMaterials.Clear();
                }
            }
        }

        /// <summary>
        /// Disposes all visualization materials regardless if they are locked or not
        /// and clears the material list.
        /// </summary>
        public void ClearVisualizationMaterials()
        {
            // Unlike DisposeVisualizationObject, this disposes the materials without regard to
            // their LockDispose state.
            visualizationMaterials.ClearAndDispose();
        }

        /// <summary>
        /// Builds the solid geometry.
        /// </summary>
        public virtual void ConstructSolidGeometry()
        {
        }

        /// <summary>
        /// Called when the instance was created by deserialization.
        /// </summary>
        public virtual void OnReconstructSolidGeometry()
        {
        }

        /// <summary>
        /// Disposes the solids and removes them from
        /// the solid geometry.
        /// </summary>
        public void ClearSolidGeometry()
        {
            foreach (Solid solid in this.solids)
            {
                solid.Dispose();
            }
            this.solids.Clear();
        }

        /// <summary>
        /// Gets the fill properties of the specified solid part of the <see cref="BConstructionalElement"/>.
        /// </summary>
        /// <param name="solid">The solid.</param>
        /// <param name="fillProps">The fill style.</param>
        public virtual void GetSolidFillProperties(Solid solid, out FillProperties fillProps)
        {
            if (solid != null)
            {
                IMaterialInfo materialInfo = solid.MaterialInfo as IMaterialInfo;
                if (materialInfo != null)
                {
                    // A solid whose material has no fill style falls back to FillProperties.Empty,
                    // as does a null solid or a solid without material info.
                    fillProps = materialInfo.FillStyle;
                    if (fillProps != null)
                    {
                        // success
                        return;
                    }
                }
            }

            fillProps = FillProperties.Empty;
        }

        #endregion methods

        #region properties

        /// <summary>
        /// Gets the <see cref="VisualizationMaterials"/> for the object
        /// for 3d visualization
        /// </summary>
        /// <value></value>
        public IMaterialList VisualizationMaterials
        {
            get
            {
                // Returns a read-only view, so callers cannot add to or remove from the element's
                // own list.
                return MaterialList.ReadOnly(this.visualizationMaterials);
            }
        }

        /// <summary>
        /// Liste der Solids
        /// </summary>
        /// <value>Liste der Solids</value>
        public virtual SolidCollList Solids
        {
            get
            {
                return this.solids;
            }
        }

        /// <summary>
        /// Liste der Polygone die die Solids umschliessen
        /// </summary>
        /// <value></value>
        public virtual Poly3ExList FacesPolys
        {
            get
            {
                return this.solidFacePolys;
            }
        }

        /// <summary>
        /// Kann mehrmals vertreten sein.
        /// </summary>
        public IList<IMutatorObject> MutatorReferences
        {
            get
            {
                // Can be null when no mutator has ever been added. All callers here check for null
                // first.
                return this.mutatorReferences;
            }
        }

        /// <summary>
        /// Z.B. Bohrung nach Spiegelung
        /// </summary>
        public bool HasBeenMutated
        {
            get
            {
                return this.hasBeenMutated;
            }
            set
            {
                this.hasBeenMutated = value;
            }
        }

        /// <summary>
        /// Gets or sets a value whether the visualization object should be displayed
        /// in transparent mode.
        /// </summary>
        public bool TransparentVisualization
        {
            get
            {
                // Without a node the element reports false, and setting the value has no effect.
                return (this.visualizationObject != null) ? this.visualizationObject.Transparent : false;
            }
            set
            {
                bool changed = false;
                if (this.visualizationObject != null)
                {
                    changed = (this.visualizationObject.Transparent != value);

                    this.visualizationObject.Transparent = value;
                }
                // The event is only raised when a node exists and its value actually changed.
                if (changed && this.TransparentVisualizationChanged != null)
                {
                    this.TransparentVisualizationChanged(this, null);
                }
            }
        }

        #endregion properties

        #region ISerializable Member

        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            // The GUID list is rebuilt from the current materials on every save, so the stored
            // GUIDs always match the live list.
            if (this.materialGuids == null)
            {
                this.materialGuids = new GuidCollList();
            }
            else
            {
                this.materialGuids.Clear();
            }
            foreach (IMaterial material in this.visualizationMaterials)
            {
                this.materialGuids.Add(material.GUID);
            }
            info.AddValue("MaterialGuids", this.materialGuids);
        }

        #endregion

        #region IToggleOffsetProvider Member
        /// <summary>
        /// Adds the toggle offsets (world space).
        /// All points to snap in the system.
        /// </summary>
        /// <param name="toggleOffsets"></param>
        public virtual bool AddToggleOffsets(Vector3List toggleOffsets, Modifications modification)
        {
            // This can create and cache the visualization node as a side effect, because the
            // bounds are taken from it. A node without bounds (no solid) has no corners to give.
            ISceneNode visualizationObject = this.GetVisualizationObject();
            if (visualizationObject != null && !visualizationObject.WorldBounds.Empty)
            {
                IBounds worldBounds = visualizationObject.WorldBounds;

                Vector3 loc = new Vector3();
                Vector3 rot = new Vector3();
                Vector3 sca = new Vector3();
                Vector3 proj = new Vector3();
                // local coordinates are that of the parenting group
                // local loc is relative to its actual world position though
                // we will just try to get this as close as possible to what we want
                // to stay flexible
                Matrix4.Decompose(this.transformation.Matrix, loc, rot, sca, proj);

                Transform3D posBackTrans = new Transform3D();
                // Decompose fills scale, translation, skew and rotation in that order, so rot
                // holds the translation here.
                posBackTrans.Move(rot);
                worldBounds.InverseTransform(posBackTrans);

                Vector3 boxMin = worldBounds.BoxMin;
                Vector3 boxMax = worldBounds.BoxMax;
                Vector3 sphereCenter = worldBounds.SphereCenter;

                // The snap points added are the 8 box corners, then the top and bottom centres,
                // then the four side centres. Together with the points taken from the node, that
                // makes 14 fixed points. For example, a box from (0,0,0) to (2,4,6) with its
                // centre at (1,2,3) gives (1,2,0) and (1,2,6) as the top and bottom centres.
                toggleOffsets.Add(new Vector3(boxMin.x, boxMin.y, boxMin.z));
                toggleOffsets.Add(new Vector3(boxMax.x, boxMin.y, boxMin.z));
                toggleOffsets.Add(new Vector3(boxMax.x, boxMax.y, boxMin.z));
                toggleOffsets.Add(new Vector3(boxMin.x, boxMax.y, boxMin.z));
                toggleOffsets.Add(new Vector3(boxMin.x, boxMin.y, boxMax.z));
                toggleOffsets.Add(new Vector3(boxMax.x, boxMin.y, boxMax.z));
                toggleOffsets.Add(new Vector3(boxMax.x, boxMax.y, boxMax.z));
                toggleOffsets.Add(new Vector3(boxMin.x, boxMax.y, boxMax.z));

                toggleOffsets.Add(new Vector3(sphereCenter.x, sphereCenter.y, boxMin.z));
                toggleOffsets.Add(new Vector3(sphereCenter.x, sphereCenter.y, boxMax.z));

                toggleOffsets.Add(new Vector3(sphereCenter.x, boxMin.y, sphereCenter.z));
                toggleOffsets.Add(new Vector3(sphereCenter.x, boxMax.y, sphereCenter.z));
                toggleOffsets.Add(new Vector3(boxMin.x, sphereCenter.y, sphereCenter.z));
                toggleOffsets.Add(new Vector3(boxMax.x, sphereCenter.y, sphereCenter.z));

                visualizationObject.ExtractSnapPoints(toggleOffsets, false);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Transforms the specified toggle offset. 
        /// Maps world space to local space.
        /// </summary>
        /// <param name="toggleOffset">The toggle offset.</param>
        public virtual void TransformToggleOffset(Vector3 toggleOffset)
        {
            // do nothing here
        }
        #endregion
        #region IMutatorTarget Member

        /// <summary>
        /// replacement or symmetry mutator target
        /// </summary>
        /// <param name="mutatorObject"></param>
        public void AddMutatorReference(IMutatorObject mutatorObject)
        {
            if (mutatorObject == null)
            {
                // Null is refused here, because RemoveMutatorReference uses null to mean "clear
                // all".
                throw new BaseArgumentNullException("mutatorObject");
            }
            if (this.mutatorReferences == null)
            {
                this.mutatorReferences = new List<IMutatorObject>(4);
            }
            // Duplicates are ignored, so each mutator appears at most once and a single Remove
            // detaches it fully.
            if (!this.mutatorReferences.Contains(mutatorObject))
            {
                this.mutatorReferences.Add(mutatorObject);
            }
        }

        /// <summary>
        /// replacement or symmetry mutator target
        /// </summary>
        /// <param name="mutatorObject"></param>
        public void RemoveMutatorReference(IMutatorObject mutatorObject)
        {
            if (this.mutatorReferences == null)
            {
                return;
            }
            // Passing null removes every mutator reference.
            if (mutatorObject == null)
            {
                this.mutatorReferences.Clear();
            }
            else
            {
                this.mutatorReferences.Remove(mutatorObject);
            }
        }

        public virtual void DoMutation()
        {
            // The flag is reset first, so it is only true when this run actually cut something.
            this.hasBeenMutated = false;
            // An element that is not intersected by a mutator is left unchanged. If it is fully
            // enclosed, its view is removed instead.
            if (!this.IsIntersectedByMutator())
            {
                if (this.IsInvisibleByMutator())
                {
                    // zum beispiel durch nicht mehr aktive boolean mutation
                    this.objectDocument.ViewManRemove(this, false);
                }
                return;
            }
            if (this.MutatorReferences != null)
            {
                // Tracks whether the old view has already been removed, so it is removed once
                // before the first cut and inserted again once at the end.
                bool first = false;

                // bounds berechnen
                IBounds mybounds = this.GetBounds();
                // in manchen Fällen ist die Bounds kaputt
                if (mybounds == null || mybounds.Empty)
                {
                    return;
                }
                foreach (IMutatorObject mutator in this.MutatorReferences)
                {
                    // Only intersecting mutators cut the element. Mutators that fully enclose it
                    // or do not touch it are skipped.
                    if (mutator.CheckBounds(mybounds) == BoundsIntersectionType.Intersection)
                    {
                        if (!first)
                        {
                            // Darstellung entsorgen
                            this.objectDocument.ViewManRemove(this, false);
                            first = true;
                        }

                        // subtraktionsquader
                        Solid subtractionSolid = mutator.GetSubtractionSolid();

                        if (subtractionSolid != null)
                        {
                            // bounds
                            IBounds subtractionBounds = subtractionSolid.GetBounds();
                            // solids die vollständig vom subtractions solid umschlossen
                            // werden, die werden vor der schleife entfernt
                            SolidCollList delSolids = null;

                            // Solids that lie fully inside the cut box are collected and removed
                            // after the loop, because the list cannot be changed while it is being
                            // walked.
                            foreach (Solid solid in this.solids)
                            {
                                try
                                {
                                    IBounds solidBounds = solid.GetBounds();
                                    // ausschlusskriterium
                                    if (subtractionBounds.EnclosesBounds(solidBounds))
                                    {
                                        if (delSolids == null)
                                        {
                                            delSolids = new SolidCollList();
                                        }
                                        delSolids.Add(solid);
                                        continue;
                                    }
                                    if (!subtractionBounds.IntersectsBounds(solidBounds))
                                    {
                                        continue;
                                    }
                                    // Each solid is cut with its own clone of the subtraction
                                    // solid, because the cut may use up or change its argument.
                                    Solid s = (Solid)subtractionSolid.Clone();
                                    solid.Difference(s);
                                    s.Dispose();
                                }
                                catch (BaseException)
                                {
                                }
                                catch (Exception e)
                                {
                                    Logging.Log(this, e);
                                }
                            }
                            // Solids removed for the cut box are taken out of the list here and
                            // disposed, like those removed by the plane cut below.
                            subtractionSolid.Dispose();
                            // alle zu löschenden solids
                            if (delSolids != null)
                            {
                                foreach (Solid solid in delSolids)
                                {
                                    this.solids.Remove(solid);
                                    solid.Dispose();
                                }
                            }
                        }

                        // trennungs ebene
                        Plane plane = mutator.GetSubtractionPlane();
                        if (plane != null)
                        {
                            // alle zu löschenden solids
                            SolidCollList delSolids = null;
                            // An index loop is used because a split solid is replaced in place
                            // while the loop runs.
                            for (int i = 0; i < this.solids.Count; i++)
                            {
                                try
                                {
                                    IBounds solidBounds = this.solids[i].GetBounds();
                                    Vector3 search_min = solidBounds.BoxMin;
                                    Vector3 search_max = solidBounds.BoxMax;
                                    if (plane.EnclosesBounds(search_min, search_max))
                                    {
                                        if (delSolids == null)
                                        {
                                            delSolids = new SolidCollList();
                                        }
                                        delSolids.Add(this.solids[i]);
                                        continue;
                                    }
                                    // ist der kleiner?
                                    if (!plane.IntersectsBounds(search_min, search_max))
                                    {
                                        continue;
                                    }

                                    // splitting sinnvoll
                                    Solid h = new Solid(this.solids[i]);
                                    Solid res1 = new Solid();
                                    Solid res2 = new Solid();
                                    // Only res1 is kept after the split, and res2 is thrown away.
                                    h.Split(plane, res1, res2, -182);
                                    h.Dispose(); res2.Dispose();
                                    // gibt's ueberhaupt was?
                                    if (!res1.IsEmpty)
                                    {
                                        this.solids[i].Dispose();
                                        this.solids[i] = res1;
                                    }
                                    else
                                    {
                                        res1.Dispose();
                                        // liegt irgendwie der kram auf der kleineren seite der kante?
                                        if (plane.GetPlaneSide(solidBounds.SphereCenter) == Brivelin.CyMath.Util.PlaneSide.Below)
                                        {
                                            if (delSolids == null)
                                            {
                                                delSolids = new SolidCollList();
                                            }
                                            delSolids.Add(this.solids[i]);
                                        }
                                    }
                                }
                                catch (BaseException)
                                {
                                }
                                catch (Exception e)
                                {
                                    Logging.Log(this, e);
                                }
                            }
                            // lösche alle "falschen" solids
                            if (delSolids != null)
                            {
                                foreach (Solid solid in delSolids)
                                {
                                    this.solids.Remove(solid);
                                    solid.Dispose();
                                }
                            }

                        }
                    }
                }

                // Runs only when at least one mutator intersected the element, even if no solid
                // was changed.
                if (first)
                {
                    this.hasBeenMutated = true;
                    // die alte Visualisierung disposen, so dass die neue visualisierung erstellt wird
                    this.DisposeVisualizationObject(false);
                    this.solidFacePolys.Clear();
                    this.objectDocument.ViewManInsert(this, false);
                }
            }
        }

        public virtual void RebuildForMutation()
        {
            // Solid neu erstellen
            this.ConstructSolidGeometry();
        }

        /// <summary>
        /// Gibt das Array der Umgebungsquader der einzelnen Solids zurueck.
        /// </summary>
        public virtual IBounds GetBounds()
        {
            if (this.solids != null)
            {
                // Returns the combined bounds of all solids. If the list is empty, callers see
                // this as empty bounds and skip any mutation.
                return this.solids.GetBounds();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Specifies if the object is invisible by mutation.
        /// </summary>
        public virtual bool IsInvisibleByMutator()
        {
            // An element counts as invisible only when a mutator's bounds fully enclose it. Empty
            // or missing bounds never count as invisible.
            if (this.MutatorReferences != null)
            {
                IBounds bounds = this.GetBounds();
                if (bounds == null || bounds.Empty)
                {
                    return false;
                }
                foreach (IMutatorObject mutator in this.MutatorReferences)
                {
                    if (mutator.CheckBounds(bounds) == BoundsIntersectionType.Enclosure)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Specifies if the object is intersected by a mutator.
        /// </summary>
        public virtual bool IsIntersectedByMutator()
        {
            if (this.MutatorReferences != null)
            {
                IBounds bounds = this.GetBounds();
                if (bounds == null || bounds.Empty)
                {
                    return false;
                }
                foreach (IMutatorObject mutator in this.MutatorReferences)
                {
                    if (mutator.CheckBounds(bounds) == BoundsIntersectionType.Intersection)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion
    }
}
