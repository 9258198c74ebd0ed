/*
 * Abstract base for a bar-shaped NC element whose geometry comes from an NcNode "bough" stored in
 * its bar properties. ConstructSolidGeometry either copies externally supplied result solids, or
 * places the bough in an NC tree, writes the cross-section width and height onto it as the WY and
 * HZ parameters, and collects the solids the tree creates. GetBoxParameter supplies the placement
 * matrix and box size that mutation origins, toggle offsets and end-of-axis tests depend on. The
 * apply, paste and reference-reconstruction hooks keep the visualization materials in sync, set
 * manual flags and rebuild geometry. Many operations catch exceptions and log them or return
 * false, null or a default value instead of rethrowing.
 */
namespace DortaRo.Elements.BarElements
{
    using FenviVan.MelvaTix;
    using FenviVan.MelvaTix.Elements;
    using FenviVan.MelvaTix.Elements.Common;
    using Brivelin.CyAEC;
    using Brivelin.CyAEC.Elements;
    using Brivelin.CyAEC.Materials;
    using Brivelin.CyCore;
    using Brivelin.CyCore.Collections;
    using Brivelin.CyCore.Tools;
    using Brivelin.CyCore.V2D;
    using Brivelin.CyGUI;
    using Brivelin.CyGUI.Base;
    using Brivelin.CyGUI.Drawing;
    using Brivelin.CyMath;
    using Brivelin.CyMath.Collections;
    using Brivelin.CyMath.Geo3D;
    using Brivelin.CyNcStruct;
    using Brivelin.CyNcStruct.CAM;
    using Brivelin.CyNcStruct.NcNodeTypes;
    using Brivelin.CyNcStruct.Solids;
    using Brivelin.CySolid;
    using Brivelin.CySolid.Collections;
    using Brivelin.PrilaZo;
    using Brivelin.CyVisu.Public;
    using global::DortaRo.Common.Tools;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Runtime.Serialization;
    using System.Windows.Forms;
    

    [Serializable]
    public abstract partial class BarNcBaseElement : NcElement, IAECTreeElement, ISerializable, IToggleOffsetProvider, INcElement
    {
        /// <summary>
        /// Exposed read-only through Tool3D.
        /// </summary>
        public CadTool3dUniversal universalTool3D;
        /// <summary>
        /// Bit 1 stops ConstructSolidGeometry from adding the solids built by the NC tree. Bit 4
        /// adds a small marker cylinder placed with the box matrix.
        /// </summary>
        public int viewTypeFlags = 0;
        /// <summary>
        /// When non-null, ConstructSolidGeometry uses these solids as they are and skips the NC
        /// tree, both view flags and the subtraction of diff elements.
        /// </summary>
        protected SolidObjCollection mExternResultObjs;
        /// <summary>
        /// When true, IsManualPossible reports true whatever the axis manual flag says.
        /// </summary>
        internal bool ManualOverride = false;

        /// <summary>
        /// Registers the properties and optionally clones their visualization materials. When the
        /// element's visualization material list exists but is empty, each material's visu index is
        /// reset first, because any stored index would point past the end of that list. The list is
        /// then refilled from the properties.
        /// </summary>
        public BarNcBaseElement(Brivelin.CyCore.Document doc, AECProperties properties, bool cloneVisuMat) : base(doc)
        {
            if (properties != null)
            {
                base.objectProps.Add(properties);
                if (cloneVisuMat)
                {
                    properties.Materials.CloneOrInstantiateVisuMaterials();
                }
                if ((base.visualizationMaterials != null) && (base.visualizationMaterials.Count < 1))
                {
                    foreach (IAECMaterial material in properties.Materials)
                    {
                        AECMaterial material2 = (AECMaterial) material;
                        material2.ResetVisuMaterialIndex();
                    }
                }
                properties.Materials.UpdateVisuMaterials(base.visualizationMaterials);
            }
        }

        public BarNcBaseElement(BarNcBaseElement src) : base(src)
        {
        }

        public BarNcBaseElement(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public abstract override object Clone();
        public abstract override object CloneUndo();

        /// <summary>
        /// Returns the first entry that is a BarNcBaseProperties. Returns null for a null list or
        /// when no entry matches. OnApplyingData uses it to compare incoming properties with the
        /// current ones.
        /// </summary>
        private BarNcBaseProperties getBarProperties(IList props)
        {
            if (props == null)
            {
                return null;
            }
            foreach (object prop in props)
            {
                if (!(prop is BarNcBaseProperties))
                {
                    continue;
                }
                return (prop as BarNcBaseProperties);
            }
            return null;
        }

        /// <summary>
        /// Visits only the direct clients of node, not deeper descendants. Each client loses the
        /// attribute that Find returns for "AutoCNC", at most one per client per call.
        /// </summary>
        internal static void RemoveAutoCncAttributes(NcNode node)
        {
            foreach (NcBaseNode node2 in node.Clients)
            {
                NcAttribute item = node2.Attributes.Find("AutoCNC");
                if (item != null)
                {
                    node2.Attributes.Remove(item);
                }
            }
        }

        /// <summary>
        /// These sizes feed the WY and HZ tree parameters, the fallback box size and the radius
        /// limit of the marker cylinder.
        /// </summary>
        public abstract double CrossSectionHeight { get; }
        public abstract double CrossSectionWidth { get; }

        /// <summary>
        /// Reads and writes through NcBaseProperties, so an access can append a new properties
        /// object when none exists.
        /// </summary>
        public override NcNode Bough
        {
            get
            {
                return this.NcBaseProperties.Bough;
            }
            set
            {
                this.NcBaseProperties.Bough = value;
            }
        }

        /// <summary>
        /// True when ManualOverride is set, or otherwise when the axis manual flag is set. Setting
        /// false clears only the override, so the axis flag can still make this true.
        /// </summary>
        public virtual bool IsManualPossible
        {
            get
            {
                if (this.ManualOverride) return this.ManualOverride;
                else
                {
                    if (IsManuel(ComponentManuelFlags.MANUEL_AXIS)) return true;
                    else return false;
                }
            }
            set { this.ManualOverride = value; }
        }

        /// <summary>
        /// Checks Properties[0] first, then scans the whole list. If no bar properties are found,
        /// it logs a warning, then creates a BarBaseProperties, appends it to Properties and
        /// returns it. The getter therefore never returns null, but it can change the property
        /// list.
        /// </summary>
        public BarNcBaseProperties NcBaseProperties
        {
            get
            {
                BarNcBaseProperties barProperties = base.Properties[0] as BarNcBaseProperties;
                if (barProperties != null)
                {
                    return barProperties;
                }
                foreach (BaseProperties properties2 in base.Properties)
                {
                    barProperties = properties2 as BarNcBaseProperties;
                    if (barProperties != null)
                    {
                        return barProperties;
                    }
                }
                Logging.Log(this, "Grrr", LoggingType.Warning);
                barProperties = new BarBaseProperties(base.GetType(), 0, true);
                base.Properties.Add(barProperties);
                return barProperties;
            }
        }

        /// <summary>
        /// Uses the typed lookup on objectProps. The result is null when the object found does not
        /// implement IBarNcBaseProperties.
        /// </summary>
        public IBarNcBaseProperties IBarNcBaseProperties
        {
            get
            {
                return (base.objectProps.GetTypedObject(typeof(BarNcBaseProperties), true) as IBarNcBaseProperties);
            }
        }

        public Tool Tool3D
        {
            get
            {
                return this.universalTool3D;
            }
        }

        /// <summary>
        /// Width and height are multiplied by 100 and rounded to whole numbers. For example, name
        /// "Rafter" with width 0.08 and height 0.2 gives "Rafter 8/20".
        /// </summary>
        public override string ItemDescription
        {
            get
            {
                return (this.NcBaseProperties.Name + " " + string.Format("{0:0}", (double) (this.NcBaseProperties.Width * 100.0)) + "/" + string.Format("{0:0}", (double) (this.NcBaseProperties.Height * 100.0)));
            }
        }

        /// <summary>
        /// Rebuilds the solids from scratch. Because the solid list is cleared before the new
        /// solids are added, an exception caught below can leave only part of the geometry.
        /// </summary>
        public override void ConstructSolidGeometry()
        {
            try
            {
                // Drops the old visualization first so it cannot keep showing solids that are
                // about to be cleared.
                if (this.visualizationObject != null) this.DisposeVisualizationObject(false);
                base.ClearSolidGeometry();
                AECProperties getAECProperties = this.GetAECProperties;
                if (getAECProperties == null) return;
                // Stays -1 when the properties carry no material.
                int materialID = -1;
                if (getAECProperties.Materials.Count > 0)
                {
                    materialID = getAECProperties.Materials[0].VisuMaterialIndex;
                }
                
                if (this.mExternResultObjs != null)
                {
                    foreach (SolidObj resultObj in this.mExternResultObjs)
                    {
                        Solid mCySolid = resultObj.mCySolid;
                        base.solids.Add(mCySolid);
                    }
                    return;
                }
                // A bough without a parent tree is added to the root of a new tree. Bough is then
                // re-read, because AddClient returns the node now held by that tree.
                NcNode node = this.Bough;
                NcTree parentTree = node.GetParentTree() as NcTree;
                if (parentTree == null)
                {
                    parentTree = new NcTree();
                    this.Bough = parentTree.Root.AddClient(this.Bough);
                    node = this.Bough;
                }

                // Material and cross-section parameters are written before CreateSolids, so the
                // solids the tree builds reflect the current width and height.
                node.MaterialID = materialID;
                node.Parameter.Set(new NcPara("WY", this.CrossSectionWidth, null));
                node.Parameter.Set(new NcPara("HZ", this.CrossSectionHeight, null));
                SolidObjCollection solids = parentTree.CreateSolids(null);
                if (!FlagSet.AnyFlagsSet(this.viewTypeFlags, 1) && (solids != null))
                {
                    foreach (SolidObj solidObj in solids)
                    {
                        Solid item = solidObj.mCySolid;
                        // Each solid keeps the inverse of its placement matrix for texture
                        // mapping.
                        item.TextureMatrixInverted = Matrix34.Invert(solidObj.mMatrix);
                        base.solids.Add(item);
                    }
                    AECEvents.FireOnCreateBoxElement(this, new AECEventArgs(solids));
                }
                // Marker radius: with width 0.08 and height 0.2, val is 0.08 and val/3 is about
                // 0.027, so the cap gives 0.01. Here refPoint receives the box size, so the second
                // argument is the box length plus 0.02, for example 4.02 for a length of 4.
                if (FlagSet.AnyFlagsSet(this.viewTypeFlags, 4))
                {
                    Matrix34 matrix = null;
                    Vector3 refPoint;
                    this.GetBoxParameter(out matrix, out refPoint);
                    double val = Math.Min(this.CrossSectionWidth, this.CrossSectionHeight);
                    double length = Math.Min(0.01, val / 3.0);
                    Solid solid2 = new Solid();
                    // Shifted, turned a quarter turn about Y, then placed with the box matrix.
                    solid2.Cylinder(length, refPoint.x + 0.02);
                    solid2.Translate(0.0, 0.0, -0.01);
                    solid2.Rotate(0.0, -Constants.PI_HALF, 0.0);
                    solid2.Transform(new Matrix4(matrix));
                    base.solids.Add(solid2);
                }
                // Runs on the tree-built geometry only; the external-result branch has already
                // returned.
                NcElementUtils.SubtractDiffElements(this);
            }
            catch (Exception exception)
            {
                Logging.Log(this, exception.StackTrace, LoggingType.Error);
            }
        }

        /// <summary>
        /// Any set bit among move, copy, scale, mirror, rotate, place or attach makes this true,
        /// even when it is combined with unlisted flags. A value holding only other flags gives
        /// false.
        /// </summary>
        public override bool IsMutableBy(Modifications modification)
        {
            if (FlagSet.AnyFlagsSet(modification, Modifications.MOVE))
            {
                return true;
            }
            if (FlagSet.AnyFlagsSet(modification, Modifications.COPY))
            {
                return true;
            }
            if (FlagSet.AnyFlagsSet(modification, Modifications.SCALE | Modifications.MIRROR | Modifications.ROTATE))
            {
                return true;
            }
            if (FlagSet.AnyFlagsSet(modification, Modifications.PLACE | Modifications.ATTACH))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses the box matrix origin when GetBoxParameter succeeds, and otherwise the bough's
        /// matrix origin. An exception gives a default vector.
        /// </summary>
        public override Vector3 GetMutationOrigin(Modifications modification)
        {
            Matrix34 matrix;
            Vector3 vector;
            try
            {
                if (this.GetBoxParameter(out matrix, out vector))
                {
                    return matrix.Origin;
                }
                return this.Bough.Matrix.Origin;
            }
            catch (Exception exception)
            {
                Logging.Log(this, exception.StackTrace, LoggingType.Error);
                return new Vector3();
            }
        }

        /// <summary>
        /// When a box is available, the list is replaced by a single zero offset. Otherwise the
        /// list is left untouched and false is returned.
        /// </summary>
        public override bool AddToggleOffsets(Vector3List toggleOffsets, Modifications modification)
        {
            Matrix34 matrix;
            Vector3 boxSize;
            if (this.GetBoxParameter(out matrix, out boxSize))
            {
                toggleOffsets.Clear();
                toggleOffsets.Add(new Vector3());
                return true;
            }
            return false;
        }

        /// <summary>
        /// Succeeds only when the bough's first solid is a SolidBrick. The matrix and sizes then
        /// come from an outline reference page built on the bough. An empty solid list throws here,
        /// which is logged and returns false.
        /// </summary>
        private bool getMatrixAndSizeProperty(ref Matrix34 matrix, ref Vector3 vector)
        {
            try
            {
                NcNode bough = this.Bough;
                SolidBrick item = bough.Solids[0] as SolidBrick;
                if (item == null)
                {
                    return false;
                }
                NcPage page = new NcPage(this.Bough, eRefPageTyp.rptOutline, true);

                matrix = page.matrix;
                vector = new Vector3(page.sizeX, page.sizeY, page.sizeZ);
                return true;
            }
            catch (Exception exception)
            {
                Logging.Log(this, exception.StackTrace, LoggingType.Error);
                return false;
            }
        }

        /// <summary>
        /// Both outputs start as null. The fallback uses a clone of the bough matrix and the size
        /// (LX parameter, width, height). It returns false only when the clone is not a Matrix34 or
        /// an exception occurs.
        /// </summary>
        public bool GetBoxParameter(out Matrix34 matrix, out Vector3 boxSize)
        {
            matrix = null;
            boxSize = null;
            try
            {
                if (this.getMatrixAndSizeProperty(ref matrix, ref boxSize))
                {
                    return true;
                }
                matrix = this.Bough.Matrix.Clone() as Matrix34;
                boxSize = new Vector3(this.Bough.GetParaDouble("LX"), this.CrossSectionWidth, this.CrossSectionHeight);
                return (matrix != null);
            }
            catch (Exception exception)
            {
                Logging.Log(this, exception.StackTrace, LoggingType.Error);
                return false;
            }
        }

        /// <summary>
        /// onBegin becomes true when refPoint is strictly closer to the box origin than to the far
        /// end. Example: origin (0,0,0), length 4, refPoint (1,0,0) gives distances 1 and 3, so
        /// onBegin is true; at the midpoint the distances are equal and it is false. On a false
        /// return onBegin keeps its previous value.
        /// </summary>
        public bool GetBoxParameter(out Matrix34 matrix, out Vector3 boxSize, Vector3 refPoint, ref bool onBegin)
        {
            if (!this.GetBoxParameter(out matrix, out boxSize))
            {
                return false;
            }
            if (refPoint == null)
            {
                return false;
            }
            double distanceTo = refPoint.GetDistanceTo(matrix.Origin);
            // The far end is the point MultPointX returns for the box length.
            double distanceToEnd = refPoint.GetDistanceTo(matrix.MultPointX(boxSize.x));
            onBegin = distanceTo < distanceToEnd;
            return true;
        }

        public override object GetRebuildElement(object sender, TreeMutationReason reason)
        {
            return base.GetRebuildElement(sender, reason);
        }

        /// <summary>
        /// Only for bough types in the AxisTyp range. The flag passed says whether the bough has no
        /// solid object yet. The result is max minus min, or null when the type is out of range,
        /// the box query fails, or an exception occurs.
        /// </summary>
        public Vector3 GetBBoxSize()
        {
            try
            {
                Vector3 boxMin = null;
                Vector3 boxMax = null;
                Matrix34 matrix = null;
                NcNode bough = this.Bough;
                if (((bough.Typ >= AxisTyp.eBEGIN) && (bough.Typ <= AxisTyp.eEND)) && bough.BeamGetLocalBox(bough.SolidObject == null, ref boxMin, ref boxMax, ref matrix))
                {
                    return (boxMax - boxMin);
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The version is set before the base serializes, so the value it writes is 3.
            base.ObjectVersion = 3;
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Collects the direct clients whose type lies in the CNC machine range. An exception
        /// returns null rather than an empty list, so callers must tell the two apart.
        /// </summary>
        public List<NcNode> GetCncOperationList()
        {
            try
            {
                List<NcNode> list = new List<NcNode>();
                foreach (NcNode node in this.Bough.Clients)
                {
                    if ((node.Typ >= CNCMachineTyp.eBEGIN) && (node.Typ <= CNCMachineTyp.eEND))
                    {
                        list.Add(node);
                    }
                }
                return list;
            }
            catch
            {
                return null;
            }
        }

        public override object GetUpdateData(TreeMutationReason reason)
        {
            // On Destroy there is no data to hand on; otherwise the element itself is the update
            // data.
            if (reason == TreeMutationReason.Destroy)
            {
                return null;
            }
            return this;
        }

        public override void InitDelegates(TreeMutationReason reason)
        {
            base.InitDelegates(reason);
        }

        /// <summary>
        /// Nothing is drawn without solids. Top views draw every face polygon that has at least one
        /// contour, with a thin royal-blue line when the axis is manual. Section views first ask
        /// event listeners for a line style and fall back to the same manual or default line. Other
        /// views use the base drawing.
        /// </summary>
        public override void Insert2DRep(ViewMan2D viewMan)
        {
            try
            {
                if (base.solids == null) return;
                if (base.solids.Count < 1) return;
                
                if (viewMan is ViewManTopView)
                {
                    bool manualAxis = this.NcBaseProperties.IsManuel(ComponentManuelFlags.MANUEL_AXIS);
                    LineProperties lp = null;
                    if (manualAxis)
                    {
                        lp = new LineProperties(0.25f, Color.RoyalBlue);
                    }
                    else
                    {
                        lp = new LineProperties();
                    }
                    foreach (Solid csolid in base.solids)
                    {
                        Poly3ExList polys = csolid.FacesPolys();
                        foreach (Poly3Ex polyex in polys)
                        {
                            if (polyex.Contours.Count >= 1)
                            {
                                viewMan.InsertPoly3Ex(this, polyex, lp, new FillProperties(),
                                    V2DObjectBehaviorFlags.beViewFrameDependent                                    | V2DObjectBehaviorFlags.beUntangledHorPoint
                                    | V2DObjectBehaviorFlags.beUntangledVerPoint);
                            }
                        }
                    }
                }
                else if (viewMan is ViewManSection)
                {
                    // This flag is used only when no listener supplies LineProperties.
                    bool manualAxis = FlagSet.AnyFlagsSet(this.NcBaseProperties.ManuelStatus, (int)ComponentManuelFlags.MANUEL_AXIS);
                    AECEventArgs args = new AECEventArgs(viewMan, eAECEventArgsDescription.LineStyleRequest);
                    AECEvents.FireOnLineStyleChangeBaseObject(this, args);
                    if (args.returnedData is LineProperties)
                    {
                        LineProperties lp = args.returnedData as LineProperties;
                        this.InsertSolid2DRep(viewMan, lp, FillProperties.Default);
                    }
                    else
                    {
                        LineProperties lp = null;
                        if (manualAxis)
                        {
                            lp = new LineProperties(0.25f, Color.RoyalBlue);
                        }
                        else
                        {
                            lp = new LineProperties();
                        }
                        this.InsertSolid2DRep(viewMan, lp, FillProperties.Default);
                    }
                }
                else
                {
                    base.Insert2DRep(viewMan);
                }
            }
            catch (Exception exception)
            {
                Logging.Log(this, exception.StackTrace, LoggingType.Error);
            }
        }

        public override void Insert3DRep(ViewMan3D viewMan)
        {
            try
            {
                base.Insert3DRep(viewMan);
            }
            catch (Exception exception)
            {
                Logging.Log(this, exception.StackTrace, LoggingType.Error);
            }
        }

        /// <summary>
        /// The element is removed from the views before the rebuild and reinserted afterwards, so
        /// the views pick up the new geometry rather than the old.
        /// </summary>
        public void CreateBarNcBaseElementViewObject()
        {
            try
            {
                this.Document.ViewManRemove(this, true);
                this.ConstructSolidGeometry();
                this.Document.ViewManInsert(this, true);
            }
            catch (Exception exception)
            {
                Logging.Log(this, exception.StackTrace, LoggingType.Error);
            }
        }

        /// <summary>
        /// A hidden element gets an empty group node that carries its GUID and stays selectable,
        /// with disposal locked. It is stored as the visualization object in place of the normal
        /// one.
        /// </summary>
        public override ISceneNode GetVisualizationObject()
        {
            if (this.IsHide)
            {
                IGroupNode node = SceneManager.CreateGroupNode();
                node.GUID = base.ObjectGuid;
                this.visualizationObject = node;
                node.Selectable = true;
                node.LockDispose = true;
                return node;
            }
            base.GetVisualizationObject();
            return this.visualizationObject;
        }

        /// <summary>
        /// Uses only the first ComponentBaseProperties in Properties. It is false when there is
        /// none or when an exception occurs.
        /// </summary>
        public bool IsManuel(ComponentManuelFlags flag)
        {
            try
            {
                ComponentBaseProperties properties = null;
                foreach (BaseProperties properties2 in base.Properties)
                {
                    properties = properties2 as ComponentBaseProperties;
                    if (properties != null)
                    {
                        break;
                    }
                }
                return ((properties != null) && FlagSet.AnyFlagsSet(properties.ManuelStatus, (int)flag));
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Only runs while there is no 3D preview. When the incoming bough and the current bough
        /// have different client counts, both property sets are marked manual for the axis and for
        /// the whole element.
        /// </summary>
        protected override void OnApplyingData(ApplyingDataCancelEventArgs cancelEventArgs)
        {
            base.OnApplyingData(cancelEventArgs);
            if (this.NcBaseProperties.Preview3D == null)
            {
                BarNcBaseProperties barProperties = this.getBarProperties(cancelEventArgs.DataObjects);
                BarNcBaseProperties properties2 = this.getBarProperties(this.objectProps);
                if ((barProperties == null) || (properties2 == null))
                {
                    return;
                }
                if (barProperties.Bough.Clients.Count != properties2.Bough.Clients.Count)
                {
                    barProperties.SetManuelFlag(ComponentManuelFlags.MANUEL_AXIS);
                    barProperties.SetManuelFlag(ComponentManuelFlags.MANUEL_ENTIR);
                    properties2.SetManuelFlag(ComponentManuelFlags.MANUEL_AXIS);
                    properties2.SetManuelFlag(ComponentManuelFlags.MANUEL_ENTIR);
                }
            }
        }

        /// <summary>
        /// A pasted element is marked as having manual text.
        /// </summary>
        public override void OnPastedObject(CopyObjectsEventArgs eventArgs)
        {
            base.OnPastedObject(eventArgs);
            this.SetManuel(ComponentManuelFlags.MANUEL_TEXT);
        }

        /// <summary>
        /// Resyncs the visualization materials, then inserts any existing bough into a fresh tree,
        /// keeping the node InsertBough returns.
        /// </summary>
        public override void OnReconstructReferences()
        {
            try
            {
                base.OnReconstructReferences();
                AECProperties getAECProperties = this.GetAECProperties;
                if (getAECProperties != null)
                {
                    getAECProperties.Materials.UpdateVisuMaterials(base.visualizationMaterials);
                }
                if (this.Bough != null)
                {
                    NcTree tree = new NcTree();
                    this.Bough = tree.Root.InsertBough(this.Bough);
                }
            }
            catch (Exception exception)
            {
                Logging.Log(this, exception.StackTrace, LoggingType.Error);
            }
        }

        /// <summary>
        /// Rebuilds this element's solids after the base has reconstructed its own state.
        /// </summary>
        public override void OnReconstructSolidGeometry()
        {
            base.OnReconstructSolidGeometry();
            this.ConstructSolidGeometry();
        }

        /// <summary>
        /// Materials are always resynced first. A Checked change only refreshes textures and
        /// materials on the existing scene nodes. A Modified change rebuilds the solids and the
        /// visualization. Reconstruction and other reasons change nothing further. Without event
        /// args, a full rebuild is done.
        /// </summary>
        protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
        {
            base.OnAppliedData(eventArgs);
            AECProperties getAECProperties = this.GetAECProperties;
            if (getAECProperties != null)
            {
                getAECProperties.Materials.UpdateVisuMaterials(base.visualizationMaterials);
            }
            if ((eventArgs != null) && (eventArgs.EventArgs != null))
            {
                switch (eventArgs.EventArgs.Reason)
                {
                    case DialogChangeReason.Checked:
                        this.changeTextureTransform();
                        break;

                    case DialogChangeReason.Reconstruction:
                        break;

                    case DialogChangeReason.Modified:
                        this.ConstructSolidGeometry();
                        this.visualizationObject = this.CreateVisualizationObject();

                        break;

                    default:
                        break;
                }
            }
            else
            {
                this.ConstructSolidGeometry();
                this.visualizationObject = this.CreateVisualizationObject();
            }
        }

        /// <summary>
        /// Has no effect until a visualization object exists.
        /// </summary>
        private void changeTextureTransform()
        {
            if (this.visualizationObject == null)
            {
                return;
            }
            this.updateRecursive(this.visualizationObject);
        }

        /// <summary>
        /// Nodes whose material index lies within the visualization material list get that material
        /// and the element's texture transform; other nodes are left unchanged. Children are
        /// visited depth-first. An exception is caught in the failing node's own call, so its
        /// siblings are still visited.
        /// </summary>
        private void updateRecursive(ISceneNode node)
        {
            try
            {
                if (node == null)
                {
                    return;
                }
                if ((node.SolidMaterialIndex >= 0) && (node.SolidMaterialIndex < base.visualizationMaterials.Count))
                {
                    node.Material.CopyFrom(base.visualizationMaterials[node.SolidMaterialIndex], false);
                    node.TextureTransform.CopyValuesFrom(this.NcBaseProperties.TextureTransform);
                }
                for (int i = 0; i < node.ChildCount; i++)
                {
                    this.updateRecursive(node.GetChild(i));
                }
            }
            catch (Exception exception)
            {
                Logging.Log(this, exception.StackTrace, LoggingType.Error);
            }
        }

        /// <summary>
        /// Only when the two-argument MoveAxis reports success is the geometry rebuilt and the axis
        /// marked manual.
        /// </summary>
        public bool MoveAxis(int refPoint)
        {
            if (MoveAxis(this.Bough, refPoint) == true)
            {
                this.ConstructSolidGeometry();
                SetManuel(ComponentManuelFlags.MANUEL_AXIS);

                return true;
            }
            else return false;
        }

        /// <summary>
        /// Wraps Matrix34.FromTwoPoints for the given axis points.
        /// </summary>
        public Matrix34 GetMatrixFromAxis(Vector3 axP1, Vector3 axP2)
        {
            Matrix34 retrunValue;
            retrunValue = Matrix34.FromTwoPoints(axP1, axP2);
            return retrunValue;
        } 
    }
}
