/*
 * Models a steel girder whose solid is a single beam node in an NcTree, with a cross-section
 * polygon looked up from the girder's series and size. The full constructor builds the node from a
 * placement matrix and axis length. ConstructSolidGeometry later rebuilds the solids from that
 * node's tree. Before doing so, ChangeCrossSection writes the section's bounding-box width and
 * height back into the properties, and these are copied into the node's WY and HZ parameters.
 * Joint notifications register the joint as a reference and refresh the view-manager entries of
 * elements the joint clips.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Drawing;
using System.Runtime.Serialization;

using Brivelin.CyCore;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyVisu;

using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.CySolid;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;


using Brivelin.CyNcStruct.Solids;
using FenviVan.MelvaTix.SteelWork;

namespace FenviVan.MelvaTix.Elements.Beams
{
    [Serializable]
    public class BaseSteelGirder : AECNcNodeElement
    {
        /// <summary>
        /// Builds no beam node itself, so Bough stays unset until something else assigns it.
        /// </summary>
        public BaseSteelGirder(Document doc, BaseSteelGirderProperties properties)
                : base(doc, properties, true)
        {
        }

        public BaseSteelGirder(Document doc, Matrix34 globalMatrix, double axisLen,
            BaseSteelGirderProperties properties)
                : base(doc, properties, true)
        {
            // BasePointes on each End
            Vector3List basePoints = new Vector3List();
            // The two base points are the axis start and end, taken at 0 and at axisLen along the
            // matrix's X direction.
            basePoints.Add(globalMatrix.MultPointX(0));
            basePoints.Add(globalMatrix.MultPointX(axisLen));

            NcTree tree = new NcTree();

            // A null result means the series and size pair was not found, and construction stops
            // with an exception. Only the first polygon of the list becomes the beam section.
            Poly2List polysSteel = SectionalGirder.CreateSectionalPoly(properties.Series, properties.Size, 6);
            if (polysSteel == null)
                throw new BaseArgumentNullException("Steelseries was not found!");

            // The node is created on the root of a fresh tree, and afterwards that tree is
            // reachable only through Bough.
            this.Bough = tree.Root.CreateBeamNode(true, properties.Name, globalMatrix,
                axisLen, basePoints, polysSteel[0], 1);
        }

        public BaseSteelGirder(BaseSteelGirder src) : base(src)
        {
        }

        /// <summary>
        /// Accepts transform, data, material, style and geometry modifications. Any other flag
        /// combination returns false. For example, Transform | Style returns true at the first
        /// check.
        /// </summary>
        public override bool IsMutableBy(Modifications modification)
        {
            if (FlagSet.AnyFlagsSet((object)modification, Modifications.Transform))
                return true;
            if (FlagSet.AnyFlagsSet((object)modification, (Modifications.DataModified)))
                return true;
            if (FlagSet.AnyFlagsSet((object)modification, (Modifications.VisuMaterials |
                                                           Modifications.PhysicalMaterials |
                                                           Modifications.Style)))
                return true;
            if (FlagSet.AnyFlagsSet((object)modification, ((Modifications.Geometry |
                                                            Modifications.GeometryIntern))))
                return true;
            return false;
        }

        public override eBeamDrawingType BeamDrawingType
        {
            get
            {
                return eBeamDrawingType.eBaseSteelGirder;
            }
        }

        public BaseSteelGirderProperties SteelProperties
        {
            get
            {
                // The typed lookup runs on every access and yields null when no
                // BaseSteelGirderProperties object is held.
                return this.objectProps.GetTypedObject(typeof(BaseSteelGirderProperties)) as BaseSteelGirderProperties;
            }
        }

        public override double CrossSectionHeight
        {
            get
            {
                // Height and Width hold the values ChangeCrossSection last wrote from the
                // section's bounding box, so they follow the section only after a rebuild.
                return this.SteelProperties.Height;
            }
        }

        public override double CrossSectionWidth
        {
            get
            {
                return this.SteelProperties.Width;
            }
        }

        public override Transform3D TextureTransform
        {
            get
            {
                return this.SteelProperties.TextureTransform;
            }
        }

        public BaseSteelGirder(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        protected override void OnBaseObjectNotification(BaseObjectEventArgs eventArgs)
        {
            // Records whether view-manager inserts were switched off, so that the finally block
            // re-enables them only in that case.
            bool suspended = false;
            try
            {
                base.OnBaseObjectNotification(eventArgs);

                if (eventArgs.Sender is BaseNcJoint)
                {
                    BaseNcJoint joint = eventArgs.Sender as BaseNcJoint;
                    switch (eventArgs.Description)
                    {
                        case BaseObjectEventDescription.ObjectCreationFinished:
                        case BaseObjectEventDescription.AggregationCompleted:
                        case BaseObjectEventDescription.ChildDataModified:
                        case BaseObjectEventDescription.CreationCanceled:
                            break;

                        case BaseObjectEventDescription.ParentSet:
                            // When a joint becomes this girder's child, the girder takes a
                            // reference to it.
                            AddReferenceTo(joint);
                            break;

                        case BaseObjectEventDescription.Aggregation:
                        case BaseObjectEventDescription.Segregation:
                            // Inserts stay suspended while each clipped element is removed and
                            // re-inserted, and the finally block turns them back on.
                            suspended = Document.DisableAllViewMans(ViewManEnableToggleFlags.Insert);

                            List<Brivelin.CyAEC.Elements.AECElement> joinedElementList = joint.GetJointedElements();

                            foreach (Brivelin.CyAEC.Elements.AECElement elem in joinedElementList)
                            {
                                // Only elements that the joint reports as clipped are re-inserted,
                                // which refreshes their displayed geometry.
                                if (joint.OnClipElement(elem))
                                {
                                    Document.ViewManRemove(elem, true);
                                    Document.ViewManInsert(elem, true);
                                }
                            }
                            break;
                    }
                }
            }
            catch
            { }
            finally
            {
                if (suspended)
                    Document.EnableAllViewMans(true);
            }
        }

        public override void OnReconstructSolidGeometry()
        {
            base.OnReconstructSolidGeometry();
            this.ConstructSolidGeometry();
        }

        /// <summary>
        /// Acts only when the first solid of Bough is a SolidPolyAlongSpline. In that case it
        /// recomputes the section and stores its size. A failed lookup, such as a null list, raises
        /// an exception that is logged instead of propagated.
        /// </summary>
        public void ChangeCrossSection()
        {
            try
            {
                SolidPolyAlongSpline solCenter = this.Bough.Solids[0] as SolidPolyAlongSpline;
                if (solCenter != null)
                {
                    Poly2List polysSteel = SectionalGirder.CreateSectionalPoly(SteelProperties.Series,
                                                                               SteelProperties.Size, 6);
                    // The section is stored by its extent. A polygon spanning x from -50 to 50 and
                    // y from -100 to 100 stores Width 100 and Height 200.
                    BBox2 bb = polysSteel[0].GetBBox();
                    SteelProperties.Width = bb.Width;
                    SteelProperties.Height = bb.Height;

                    solCenter.SetCrossPolyKoords(polysSteel[0]);
                }
            }
            catch (Exception exc)
            {
                Logging.Log(this, exc.StackTrace, LoggingType.Error);
            }
        }

        public override bool ApplyDataToObject(CyDialogData data, CyDialogChangeEventArgs eventArgs)
        {
            return base.ApplyDataToObject(data, eventArgs);
        }

        public override bool ApplyDataToObject(IList dataObjects, CyDialogChangeEventArgs eventArgs)
        {
            return base.ApplyDataToObject(dataObjects, eventArgs);
        }

        #region CySolid Geometry      

        public override void ConstructSolidGeometry()
        {
            try
            {
                // The old visualization and solids are dropped first, so the rebuilt solids do not
                // add to stale ones.
                if (this.visualizationObject != null)
                    this.DisposeVisualizationObject(false);
                this.ClearSolidGeometry();

                Brivelin.CyAEC.Elements.AECProperties aecProps = GetAECProperties;
                // Without AEC properties the element ends up with no solids at all.
                if (aecProps == null)
                    return;

                // The index stays -1 when no material is assigned.
                int materialIndex = -1;
                if (aecProps.Materials.Count > 0)
                    materialIndex = aecProps.Materials[0].VisuMaterialIndex;
                Solid solid;

                // External result objects take precedence: their solids are added as they are, no
                // texture matrix is set, and the tree is not consulted.
                if (mExternResultObjs != null)
                {
                    foreach (SolidObj so in mExternResultObjs)
                    {
                        solid = so.mCySolid;
                        this.solids.Add(solid);
                    }
                    return;
                }
                double localX = SteelProperties.Bough.Parameter.FindDouble("LX");
                {
                    NcTree treeRoot = this.Bough.GetParentTree() as NcTree;
                    // A Bough without an NcTree parent is attached to a new tree root, and the
                    // client node returned by AddClient replaces Bough.
                    if (treeRoot == null)
                    {
                        treeRoot = new NcTree();
                        this.Bough = treeRoot.Root.AddClient(this.Bough);
                    }
                    // This must run before WY and HZ are set, so the parameters receive the
                    // freshly measured width and height.
                    ChangeCrossSection();

                    NcNode clientNode = this.Bough;
                    clientNode.MaterialID = materialIndex;
                    clientNode.Parameter.Set(new NcPara("WY", CrossSectionWidth, null));
                    clientNode.Parameter.Set(new NcPara("HZ", CrossSectionHeight, null));

                    // Every solid the tree produces gets a texture matrix equal to the inverse of
                    // its own placement matrix.
                    SolidObjCollection solCol = treeRoot.CreateSolids(null);

                    if (solCol != null)
                    {
                        foreach (SolidObj so in solCol)
                        {
                            solid = so.mCySolid;
                            solid.TextureMatrixInverted = Matrix34.Invert(so.mMatrix);
                            this.solids.Add(solid);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Logging.Log(this, exc.StackTrace, LoggingType.Error);
            }
        }
        #endregion
        /// <summary>
        /// Clone gets a new Guid, while CloneUndo keeps the source's identity for undo.
        /// </summary>
        public override object Clone()
        {
            BaseSteelGirder result = new BaseSteelGirder(this);
            result.objectGuid = Guid.NewGuid();
            return result;
        }
        public override object CloneUndo()
        {
            return new BaseSteelGirder(this);
        }

        public override string GetTypeName(TypeNameCase nameCase)
        {
            // PluralLower returns the plural string, and every other case, including unknown
            // values, returns the singular string.
            switch (nameCase)
            {
                case TypeNameCase.PluralLower:
                    return ResourceHelper.GetString("strSteelGirders");
                default:
                case TypeNameCase.Singular:
                case TypeNameCase.SingularLower:
                    return ResourceHelper.GetString("strSteelGirder");
            }
        }
    }
}
