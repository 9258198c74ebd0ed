/*
 * Provides an abstract base for building elements that keep the GUIDs of partner NcElements
 * ("diff" elements) and a hide flag, and rebuild their solid geometry whenever partners,
 * parameters or placement change. Partner notifications and UpdateModified share one rebuild
 * sequence: take the element out of the document's view, dispose the old visualization object,
 * call ConstructSolidGeometry, then insert it again. Move, Rotate and Transform pass their
 * matrices to the placement node exposed by Bough, which subclasses must supply because the base
 * property returns null. Versioned serialization stores the GUID list and the hide flag, and the
 * property helpers look up the first AECProperties or ComponentBaseProperties to reach materials
 * and texture transforms.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore.Collections;
using Brivelin.CyVisu.Public;
using Brivelin.CyGUI.Controls;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Materials;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct;
using Brivelin.PrilaZo;
using FenviVan.MelvaTix;
using FenviVan.MelvaTix.Elements.Common;

namespace DortaRo.Elements
{
    /// <summary>
    /// A NcElement is a AECComponetElement given with a center line
    /// or with 4 coordinates of a Rechteck element.
    /// </summary>
    public abstract class NcElement : AECElement, INcElement
    {

        /// <summary>
        /// Hide state, copied by the copy constructor and persisted from object version 4 on; this
        /// class only stores it and exposes it through IsHide.
        /// </summary>
        bool isHide;

        /// <summary>
        /// GUIDs of partner NcElements collected from PartnerAdded notifications; a non-empty list
        /// makes HasEdits return true and enables the partner-driven rebuilds below.
        /// </summary>
        private GuidCollList m_DiffElementGuids = new GuidCollList();

        /// <summary>
        /// Initializes a new instance of the <see cref="NcElement"/> class.
        /// </summary>
        /// <param name="doc">The parent document.</param>
        public NcElement(Document doc) : base(doc) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="NcElement"/> class.
        /// </summary>
        /// <param name="src">The source object.</param>
        public NcElement(NcElement src)
            : base(src)
        {
            // Copy hide flag
            this.isHide = src.isHide;

            // Copy all elements
            m_DiffElementGuids.AddRange(src.m_DiffElementGuids);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NcElement"/> class.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The context.</param>
        public NcElement(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Streams of version 2 or lower carry no GUID list, so the field keeps its empty
            // initializer.
            if (this.ObjectVersion > 2)
            {
                m_DiffElementGuids = (GuidCollList)info.GetValue("diffElementGuids", typeof(GuidCollList));
            }
            
            // A version 3 stream has the GUID list but no hide flag, so isHide stays false.
            if (this.ObjectVersion > 3)
            {
                this.isHide = (bool)info.GetValue("isHide", typeof(bool));
            }

        }

        /// <summary>
        /// Gets the object data based on a serialization info.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The serialization context.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Version 4 matches both checks in the serialization constructor (greater than 2 and
            // greater than 3), so a reader loads both values written below.
            ObjectVersion = 4;

            base.GetObjectData(info, context);

            // These keys must stay identical to the names read in the serialization constructor.
            info.AddValue("diffElementGuids", m_DiffElementGuids);
            info.AddValue("isHide", this.isHide);
        }

        /// <summary>
        /// Clone this object. Default clone is shallow clone.
        /// Dives sub object references to clone referenced BaseObject aggregations and composition association partners.
        /// </summary>
        /// <returns></returns>
        public abstract override object Clone();

        /// <summary>
        /// Clones for undo this instance.
        /// </summary>
        /// <returns></returns>
        public abstract override object CloneUndo();

        /// <summary>
        /// Removes the diff element references.
        /// </summary>
        /// <param name="doc">The doc.</param>
        public void RemoveDiffElementReferences(Document doc)
        {
            // Each stored GUID is resolved in the given document, and its reference is dropped
            // only if the element still exists and is referenced. GUIDs that no longer resolve are
            // skipped and still cleared. Any exception is swallowed, and if it occurs inside the
            // loop the list is not cleared.
            try
            {
                if (DiffElementGuids.Count > 0)
                {
                    foreach (Guid guid in DiffElementGuids)
                    {
                        AECElement ele = doc.FindBaseObjectByGuid(guid) as AECElement;
                        if (ele != null && this.HasReferenceTo(ele))
                        {
                            this.RemoveReferenceTo(ele);
                        }
                    }
                    m_DiffElementGuids.Clear();
                }
            }
            catch { }
        }

        /// <summary>
        /// Sets the reference to.
        /// </summary>
        /// <param name="ele">The ele.</param>
        /// <returns></returns>
        public bool SetReferenceTo(AECElement ele)
        {
            // Adds the reference only once; returns true when a new reference was created and
            // false when one already existed.
            if (!HasReferenceTo(ele))
            {
                AddReferenceTo(ele);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sets the manuel.
        /// </summary>
        /// <param name="flag">The flag.</param>
        public void SetManuel(ComponentManuelFlags flag)
        {
            // Applies the flag to the first ComponentBaseProperties found in Properties; with none
            // present nothing changes, and exceptions are swallowed.
            try
            {
                ComponentBaseProperties comProp = null;
                foreach (BaseProperties prop in this.Properties)
                {
                    comProp = prop as ComponentBaseProperties;
                    if (comProp != null)
                    {
                        break;
                    }
                }
                if (comProp != null)
                {
                    comProp.SetManuelFlag(flag);
                }
            }
            catch { }
        }

        /// <summary>
        /// Inits the delegates.
        /// </summary>
        /// <param name="reason">The reason.</param>
        public override void InitDelegates(TreeMutationReason reason)
        {
            base.InitDelegates(reason);
        }

        /// <summary>
        /// Gets the update data.
        /// </summary>
        /// <param name="reason">The reason.</param>
        /// <returns></returns>
        public override object GetUpdateData(TreeMutationReason reason)
        {
            TreeMutationReason tmReason = reason;
            // Property-only updates yield null, while every other mutation reason hands the
            // element itself back as update data.
            switch (tmReason)
            {
                case TreeMutationReason.UpdateProperties:
                    {
                        return null;
                    }

                default:
                    {
                        return this;
                    }
            }
        }

        /// <summary>
        /// Updates the sub tree.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="data">The data.</param>
        public virtual void RebuildTree(AECElement sender, object data)
        {
            // Ignores sender and data and rebuilds only the solid geometry; unlike OnAppliedData,
            // it does not create a new visualization object.
            ConstructSolidGeometry();
        }

        protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
        {
            base.OnAppliedData(eventArgs);

            // Visualization materials are refreshed from the first AECProperties before any
            // rebuild below; an element without AECProperties keeps its current material list.
            AECProperties aecProps = this.GetAECProperties;

            if (aecProps != null)
            {
                // Update visualisation materials
                aecProps.Materials.UpdateVisuMaterials(this.visualizationMaterials);
            }


            // Without dialog event data the reason is unknown, so the code does a full rebuild of
            // both the geometry and the visualization object and then returns.
            if (eventArgs == null || eventArgs.EventArgs == null)
            {
                ConstructSolidGeometry();

                // Necessary in case of additional deserialization (remote client)
                this.visualizationObject = CreateVisualizationObject();

                return;
            }

            // A display-material change only recolors the existing scene nodes without rebuilding
            // geometry, and a parameter change rebuilds both. Any other reason does nothing beyond
            // the material refresh above.
            switch (eventArgs.EventArgs.Reason)
            {
                case DialogChangeReason.UpdatedDisplayMaterial:
                    {
                        UpdateDisplayMaterials();
                        break;
                    }
                case DialogChangeReason.UpdatedParameters:
                    {
                        ConstructSolidGeometry();
                        // Necessary in case the construction algorithm fails
                        this.visualizationObject = CreateVisualizationObject();
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        protected override void OnBaseObjectNotification(BaseObjectEventArgs eventArgs)
        {
            try
            {
                // Only notifications whose sender is an NcElement are handled here; all others go
                // straight to the base call at the end.
                NcElement tempElement = eventArgs.Sender as NcElement;
                if (tempElement != null)
                {
                    switch (eventArgs.Description)
                    {
                        case BaseObjectEventDescription.PartnerAdded:
                            {

                                NcElement addPartner = tempElement;
                                int indexElemsId = this.m_DiffElementGuids.IndexOf(addPartner.ObjectGuid);

                                // A repeated PartnerAdded from a partner already in the list exits
                                // here without a rebuild, so the list never holds the same GUID
                                // twice through this path.
                                if (indexElemsId >= 0)
                                {
                                    break;
                                }

                                this.DiffElementGuids.Add(addPartner.ObjectGuid);
                                // Rebuild sequence shared by the handlers: remove the element from
                                // the view, dispose the stale visualization object, construct new
                                // geometry, then re-insert so the view picks up the new object.
                                Document.ViewManRemove(this, true);
                                if (visualizationObject != null)
                                {
                                    DisposeVisualizationObject(false);
                                }
                                this.ConstructSolidGeometry();
                                Document.ViewManInsert(this, true);

                                break;
                            }
                        case BaseObjectEventDescription.PartnerChanged:
                        case BaseObjectEventDescription.PartnerRemoved:
                            {
                                // Change or removal notices rebuild whenever at least one partner
                                // GUID is held; the sender's GUID is not checked against the list.
                                if (this.DiffElementGuids.Count > 0)
                                {
                                    Document.ViewManRemove(this, true);
                                    if (visualizationObject != null)
                                    {
                                        DisposeVisualizationObject(false);
                                    }
                                    this.ConstructSolidGeometry();
                                    Document.ViewManInsert(this, true);
                                }
                                break;
                            }
                        case BaseObjectEventDescription.PartnerRemoving:
                        case BaseObjectEventDescription.AssociationChanged:
                            {
                                if (DiffElementGuids.Count > 0)
                                {
                                    NcElement removePartner = tempElement;
                                    // Only a sender whose GUID is in the list is removed and
                                    // triggers a rebuild; for example, with GUIDs {A, B} a notice
                                    // from C leaves the list and geometry untouched.
                                    int indexRemove = this.DiffElementGuids.IndexOf(removePartner.ObjectGuid);
                                    if (indexRemove >= 0)
                                    {
                                        DiffElementGuids.RemoveAt(indexRemove);

                                        this.Document.ViewManRemove(this, true);
                                        if (this.visualizationObject != null)
                                        {
                                            this.DisposeVisualizationObject(false);
                                        }
                                        this.ConstructSolidGeometry();
                                        this.Document.ViewManInsert(this, true);
                                    }
                                }
                                break;
                            }
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the stack trace is logged; the base notification below still runs after a
                // failure.
                Logging.Log(this, ex.StackTrace, LoggingType.All);
            }
            base.OnBaseObjectNotification(eventArgs);
        }

        public override void UpdateModified(BaseObjectEventArgs eventArgs)
        {
            try
            {
                // ObjectChanged from any NcElement sender always rebuilds, while PartnerChanged
                // rebuilds only when partner GUIDs exist; the base handler runs in every case.
                if (eventArgs.Sender is NcElement)
                {
                    switch (eventArgs.Description)
                    {
                        case BaseObjectEventDescription.ObjectChanged:
                            {
                                Document.ViewManRemove(this, true);
                                if (visualizationObject != null)
                                {
                                    DisposeVisualizationObject(false);
                                }
                                ConstructSolidGeometry();
            
                                Document.ViewManInsert(this, true);
                                break;
                            }
                        case BaseObjectEventDescription.PartnerChanged:
                            {
                                if (this.DiffElementGuids.Count > 0)
                                {
                                    Document.ViewManRemove(this, true);
                                    if (visualizationObject != null)
                                    {
                                        DisposeVisualizationObject(false);
                                    }
                                    this.ConstructSolidGeometry();
                                    Document.ViewManInsert(this, true);
                                }
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.All);
            }
            base.UpdateModified(eventArgs);
        }

        /// <summary>
        /// Check whether this element has edits.
        /// </summary>
        /// <returns>True edits are found else false.</returns>
        public bool HasEdits()
        {
            // Partner GUIDs alone count as edits; only when the list is empty does the code read
            // Bough.Clients, which needs a non-null Bough.
            if (this.m_DiffElementGuids.Count > 0)
            {
                return true;
            }

            if (this.Bough.Clients.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removes edits from this element.
        /// </summary>
        public bool RemoveEdits(NcNode bough)
        {
            // Returns false when there is nothing to remove. Clients are cleared on the node
            // passed in, not on this.Bough, so if the edits come only from this.Bough's clients
            // and bough is null, the method returns true without clearing anything.
            if (!this.HasEdits())
            {
                return false;
            }

            if (this.m_DiffElementGuids.Count > 0)
            {
                this.RemoveDiffElementReferences(this.Document);
            }

            if (bough != null && bough.Clients.Count > 0)
            {
                bough.Clients.Clear();
            }

            return true;
        }

        /// <summary>
        /// Transforms the coordinates.
        /// </summary>
        /// <param name="relTrans">The rel trans.</param>
        public virtual void TransformCoordinates(Matrix4 relTrans)
        {
            // Nothing happens when the placement node has no matrix. Otherwise the node's matrix
            // is composed with the 3x4 part of relTrans, applied to the node, and a box-element
            // event carrying relTrans is fired.
            if (((INcElement)this).Bough.Matrix != null)
            {
                Matrix34 matrix34 = Bough.Matrix * relTrans.GetMatrix34();
                Bough.TransformCoordinates(true, matrix34);
                AECEvents.FireOnCreateBoxElement(this, new AECEventArgs(relTrans));
            }
        }

        /// <summary>
        /// Move this instance.
        /// </summary>
        /// <param Input Name="translation">The translation.</param>
        public override void Move(Vector3 translation, bool createUndoEntry)
        {
            base.Move(translation, createUndoEntry);
            // The element moves first through the base call, then the translation vector becomes a
            // translation matrix for the placement node; for example, (1, 0, 0) yields
            // Matrix4.Translation(1, 0, 0).
            TransformCoordinates(Matrix4.Translation(translation.x, translation.y, translation.z));
        }

        /// <summary>
        /// Rotate this instance.
        /// </summary>
        /// <param Input Name="center">The center.</param>
        /// <param Input Name="axis">The axis.</param>
        /// <param Input Name="angle">The angle.</param>
        public override void Rotate(Vector3 center, Vector3 axis, double angle, bool createUndoEntry)
        {
            base.Rotate(center, axis, angle, createUndoEntry);

            // Builds one rotation matrix from center, axis and angle and reuses
            // TransformCoordinates, so the node matrix check and the box event apply here too.
            Matrix4 matrixRotate = Matrix4.Rotation(center, axis, angle);
            TransformCoordinates(matrixRotate);
        }

        /// <summary>
        /// Mirror this instance.
        /// </summary>
        /// <param Input Name="center">The center.</param>
        /// <param Input Name="axis">The axis.</param>
        public override void Mirror(Vector3 center, Vector3 axis, bool createUndoEntry)
        {
        }

        /// <summary>
        /// Mirror this instance.
        /// </summary>
        /// <param Input Name="plane">The plane.</param>
        public override void Mirror(Plane plane, bool createUndoEntry)
        {
        }

        public override void Transform(Matrix4 matrix, bool createUndoEntry)
        {
            base.Transform(matrix, createUndoEntry);
            // Unlike TransformCoordinates, this path neither checks for a null node matrix nor
            // fires the box-element event.
            Matrix34 matrix34 = Bough.Matrix * matrix.GetMatrix34();
            this.Bough.TransformCoordinates(true, matrix34);
        }

        public override void OnReconstructReferences()
        {
            try
            {
                base.OnReconstructReferences();

                AECProperties aecProps = this.GetAECProperties;

                if (aecProps != null)
                {
                    // Update visualisation materials
                    aecProps.Materials.UpdateVisuMaterials(this.visualizationMaterials);
                }

                // The stored node is inserted into the root of a fresh NcTree and replaced by the
                // node that InsertBough returns; any exception is logged and the load continues.
                if (this.Bough != null)
                {
                    NcTree loadTree = new NcTree();
                    this.Bough = loadTree.Root.InsertBough(this.Bough);
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.All);
            }
        }

        public override void OnReconstructSolidGeometry()
        {
            // DortaRo.Initialize runs before both the base reconstruction and this element's own
            // ConstructSolidGeometry.
            DortaRo.Initialize();
            base.OnReconstructSolidGeometry();
            ConstructSolidGeometry();
        }

        /// <summary>
        /// Empty hook that subclasses can override to finish setting up a clone from its source
        /// object.
        /// </summary>
        public virtual void OnInitClonedElement(BaseObject srcObj) { }

        /// <summary>
        /// Execute UpdateModified of base object to update the view.
        /// </summary>
        public void CallUpdateModifiedObjectChanged()
        {
            // Execute UpdateModified of base object to update the view
            UpdateModified(new BaseObjectEventArgs(this, BaseObjectEventDescription.ObjectChanged, null));
        }

        /// <summary>
        /// Remove and insert nc element to create again the nc element view object.
        /// </summary>
        public void CreateNcElementViewObject()
        {
            // Unlike the notification handlers, this refresh does not dispose the existing
            // visualization object before rebuilding.
            try
            {
                this.Document.ViewManRemove(this, true);
                ConstructSolidGeometry();
                this.Document.ViewManInsert(this, true);
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.All);
            }
        }

        /// <summary>
        /// Copies the material.
        /// </summary>
        /// <param name="material">The material.</param>
        public void CopyMaterialFrom(AECMaterial material)
        {
            // A null material returns here. Otherwise the values are copied into the element's
            // first AEC material, its visual material index is reset, and the visualization
            // material list is rebuilt from scratch. A missing or non-AECMaterial own material
            // leads to a logged exception.
            if (material == null)
            {
                return;
            }

            try
            {
                if (material != null)
                {
                    AECMaterial ownMat = this.Material as AECMaterial;
                    ownMat.CopyValuesFrom(material);
                    ownMat.ResetVisuMaterialIndex();

                    this.visualizationMaterials.Clear();
                    ownMat.UpdateVisuMaterials(this.visualizationMaterials);
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.All);
            }
        }

        #region Properties

        /// <summary>
        /// Gets or sets the bough.
        /// </summary>
        /// <value>The bough.</value>
        public virtual NcNode Bough
        {
            // The base class has no placement node: it returns null and discards assignments, so
            // subclasses must override this to use the transform and edit logic.
            get { return null; }
            set { }
        }

        /// <summary>
        /// Gets the edge coords.
        /// </summary>
        /// <value>The edge coords.</value>
        public virtual Line3 EdgeCoords
        {
            // The base class returns null and discards assignments; subclasses provide real edge
            // coordinates.
            get { return null; }
            set { }
        }

        /// <summary>
        /// Gets the diff element guids.
        /// </summary>
        /// <value>The diff element guids.</value>
        public GuidCollList DiffElementGuids
        {
            // Returns the live list rather than a copy, which the notification handlers rely on
            // when they add and remove entries through it.
            get { return m_DiffElementGuids; }
        }

        /// <summary>
        /// Gets or sets whether the element is hidden.
        /// </summary>
        /// <value>The hide flag.</value>
        public bool IsHide
        {
            get { return this.isHide; }
            set { this.isHide = value; }
        }

        /// <summary>
        /// Gets the texture transform.
        /// </summary>
        /// <value>The texture transform.</value>
        public abstract Transform3D TextureTransform { get; }

        #endregion

        #region Helper

        /// <summary>
        /// Returns the first AECProperties in Properties order, or null when none exists.
        /// </summary>
        public AECProperties GetAECProperties
        {
            get
            {
                foreach (BaseProperties basProp in Properties)
                {
                    AECProperties prop = basProp as AECProperties;
                    if (prop != null)
                    {
                        return prop;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the first ComponentBaseProperties in Properties order, or null when none exists.
        /// </summary>
        public ComponentBaseProperties GetComponentBaseProperties
        {
            get
            {
                foreach (BaseProperties basProp in Properties)
                {
                    ComponentBaseProperties prop = basProp as ComponentBaseProperties;
                    if (prop != null)
                    {
                        return prop;
                    }
                }
                return null;
            }
        }

        private void UpdateDisplayMaterials()
        {
            // Without a visualization object there are no scene nodes to recolor.
            if (visualizationObject == null)
            {
                return;
            }

            UpdateSceneNodeMatlImageDisplayMatl(visualizationObject);
        }

        private void UpdateSceneNodeMatlImageDisplayMatl(ISceneNode sceneNode)
        {
            try
            {
                if (sceneNode == null) return;

                // Material and texture are copied only when the node's material index lies in
                // range; for example, index 2 with two materials is skipped but its children are
                // still visited. Missing component properties raise an exception, which ends this
                // node's traversal.
                if (sceneNode.SolidMaterialIndex >= 0 && sceneNode.SolidMaterialIndex < this.visualizationMaterials.Count)
                {
                    sceneNode.Material.CopyFrom(this.visualizationMaterials[sceneNode.SolidMaterialIndex], false);

                    sceneNode.TextureTransform.CopyValuesFrom(this.GetComponentBaseProperties.TextureTransform);
                }

                // Children are walked depth first, and each recursive call catches its own
                // exceptions, so one failing child does not stop its siblings.
                for (int i = 0; i < sceneNode.ChildCount; i++)
                {
                    UpdateSceneNodeMatlImageDisplayMatl(sceneNode.GetChild(i));
                }
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, LoggingType.All);
            }
        }

        public IAECMaterial Material
        {
            get
            {
                AECProperties aecProp = this.GetAECProperties;

                if (aecProp == null) return null;

                // Assumes the material collection has at least one entry and returns the first.
                return aecProp.Materials[0];
            } 
        }
        #endregion
    }
}
