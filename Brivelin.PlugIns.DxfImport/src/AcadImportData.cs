/*
 * Reads a CAD drawing through the TeighaX document API into lists of layers, blocks and entity
 * wrappers. It keeps them as serializable, cloneable dialog data, and turns the user's selection
 * into a V2DObjectList. Initialize first reads the saved import options and then imports, so
 * scaling and color options are applied while entities are converted. ImportAcadFile fills the
 * layer list, then the block list with scaled entities and block references, and finally links
 * entities to layers through RestoreReferences. CreateV2DObjectList walks selected blocks and
 * layers, offsets geometry by block origins, and expands references recursively through
 * CreateChildV2DObjectList. ReImport reloads the file and keeps the selection flags by position.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;

using Brivelin.PlugIns.DxfImport.Entities;

namespace Brivelin.PlugIns.DxfImport
{
    [Serializable]
    public class AcadImportData : CyDialogData, ICyDialogDefaultsProvider
    {
        /// <summary>
        /// Together the two constants give the range -10000 to 10000 that centred coordinates are
        /// clipped or clamped to; every call passes UPPER_LIMIT as the first argument and
        /// LOWER_LIMIT as the second.
        /// </summary>
        const double UPPER_LIMIT = -10000.0;
        const double LOWER_LIMIT = 10000.0;
    
        /// <summary>
        /// Path handed to the document Open call on every import and re-import.
        /// </summary>
        private string m_strFileName;
        /// <summary>
        /// Null until an import succeeds, and reset to null at the start of each import; this
        /// object owns it and disposes it.
        /// </summary>
        private AcadImportBlockList m_blockList;
        /// <summary>
        /// Built before the block list during import, so a non-null block list always comes with a
        /// non-null layer list.
        /// </summary>
        private AcadImportLayerList m_layerList;
        /// <summary>
        /// Holds Scaling, IgnoreColors and SwapBlackWhite, which are read while entities are
        /// converted; later changes only take effect after a re-import.
        /// </summary>
        private ImportOptions m_importOptions;
        /// <summary>
        /// Passed to text and dimension entities so they can measure their world size; CopyTo
        /// shares it, but serialization neither writes nor restores it.
        /// </summary>
        private IView m_parentView;
        /// <summary>
        /// Guards the block list disposal so it runs at most once, while base.Dispose still runs on
        /// every call.
        /// </summary>
        private bool m_bDisposed;
    
        /// <summary>
        /// Both lists stay null and the options keep their constructor defaults until Initialize
        /// reads the defaults and imports the file.
        /// </summary>
        public AcadImportData(string fileName, IView view)
        {
            m_strFileName = fileName;
            m_importOptions = new ImportOptions();
            m_blockList = null;
            m_layerList = null;
            m_parentView = view;
        }
    
        /// <summary>
        /// Deep copy through CopyTo: blocks and layers are cloned, so selection changes on the copy
        /// leave the source untouched.
        /// </summary>
        public AcadImportData(AcadImportData source)
            : base(source)
        {
            if (source == null)
                throw new BaseArgumentNullException("source");
            source.CopyTo(this);
        }
    
        /// <summary>
        /// The parent view is not restored here, and entity-to-layer links are rebuilt later in
        /// OnDeserialization, once the whole object graph exists.
        /// </summary>
        protected AcadImportData(SerializationInfo info, StreamingContext context) 
        {
            m_strFileName = info.GetString("FileName");
            m_blockList = (AcadImportBlockList)info.GetValue("BlockList", typeof(AcadImportBlockList));
            m_layerList = (AcadImportLayerList)info.GetValue("LayerList", typeof(AcadImportLayerList));
            m_importOptions = (ImportOptions)info.GetValue("ImportOptions", typeof(ImportOptions));
        }
    
        /// <summary>
        /// Only the block list is disposed here; the finally block makes sure the base class
        /// releases its part even if that disposal throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (!m_bDisposed)
                {
                    if (disposing)
                    {
                        if (this.m_blockList != null)
                        {
                            this.m_blockList.Dispose();
                            this.m_blockList = null;
                        }
                    }
    
                    m_bDisposed = true;
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    
        public override string DialogTitle
        {
            get { return ResourceHelper.GetString("strAcadImportData"); }
        }
    
        public string FileName
        {
            get { return m_strFileName; }
        }
    
        public AcadImportBlockList BlockList
        {
            get { return m_blockList; }
        }
    
        public AcadImportLayerList LayerList
        {
            get { return m_layerList; }
        }
    
        /// <summary>
        /// Sums the entities of every block, selected or not and custom or not. Block references
        /// live in a separate list and are not counted.
        /// </summary>
        public int EntityCount
        {
            get
            {
                if ((m_blockList == null) || (m_blockList.Count == 0))
                    return 0;
                int nCount = 0;
                foreach (AcadImportBlock block in m_blockList)
                    nCount += block.Entities.Count;
                return nCount;
            }
        }

        /// <summary>
        /// Counts entities in selected blocks whose layer is missing or selected. For example, a
        /// selected block with three entities, one of them on an unselected layer, adds 2. Custom
        /// blocks are counted here too, and entities reached only through references are not.
        /// </summary>
        public int SelectedEntityCount
        {
            get
            {
                if ((m_blockList == null) || (m_blockList.Count == 0))
                    return 0;

                int nCount = 0;
                foreach (AcadImportBlock block in m_blockList)
                    if (block.Selected)
                    {
                        foreach (AcadImportEntity entity in block.Entities)
                            if (entity.Layer == null || entity.Layer.Selected)
                                ++nCount;
                    }
                return nCount;
            }
        }

        /// <summary>
        /// Also true when no file has been imported, because EntityCount returns 0 for a null or
        /// empty block list.
        /// </summary>
        public bool IsEmpty
        {
            get { return (this.EntityCount == 0); }
        }
    
        public ImportOptions ImportOptions
        {
            get { return m_importOptions; }
        }
    
        /// <summary>
        /// Order matters: ReadDefaults fills the import options before ImportAcadFile applies their
        /// scaling and colors. The progress dialog is parented to the main MDI window.
        /// </summary>
        public void Initialize()
        {
            ReadDefaults(new CyDialogDefaultsEventArgs(this, false));
            ImportAcadFile(Brivelin.CyCore.Application.MDIWindow);
        }
    
        /// <summary>
        /// Saves the Selected flags of blocks and layers by index, imports the file again with the
        /// current options, and then puts the flags back by index before asking the dialog to
        /// refresh. Both lists are read before the import, so a previous import must have produced
        /// them.
        /// </summary>
        public void ReImport(IWin32Window parentDialog)
        {
            bool[] blockStates = new bool[m_blockList.Count];
            int i;
            for (i = 0; i < m_blockList.Count; i++)
                blockStates[i] = m_blockList[i].Selected;
            bool[] layerStates = new bool[m_layerList.Count];
            for (int j = 0; j < m_layerList.Count; j++)
                layerStates[j] = m_layerList[j].Selected;
            ImportAcadFile(parentDialog);
            // A failed import leaves the block list null, because ImportAcadFile clears it before
            // opening the file. A file whose block or layer count changed cannot be matched by
            // index. In both cases the error is logged, the fresh import keeps its default
            // selection, and no dialog update is fired.
            if ((m_blockList == null) || (blockStates.Length != m_blockList.Count)
                || (layerStates.Length != m_layerList.Count))
            {
                Logging.Log(this, 
                    "ReImport", "Selected states messed up!", 
                    LoggingType.Error);
                return;
            }
            // Flags are matched by position only, not by block or layer name.
            for (i = 0; i < m_blockList.Count; i++)
                m_blockList[i].Selected = blockStates[i];
            for (i = 0; i < m_layerList.Count; i++)
                m_layerList[i].Selected = layerStates[i];
            FireUpdateDialog(EventArgs.Empty);
        }
    
        /// <summary>
        /// Collects geometry from selected, non-custom blocks and keeps only entities whose layer
        /// is missing or selected. Each object is shifted by the negated block origin, and the
        /// block's references are then expanded recursively. With hardCenterObjects, the result is
        /// moved so that its bounding-box centre sits at the origin and is then clipped to the
        /// limits.
        /// </summary>
        public V2DObjectList CreateV2DObjectList(bool hardCenterObjects) 
        {
            V2DObjectList v2dObjList = new V2DObjectList();
            foreach (AcadImportBlock block in m_blockList)
            {
                if (!block.Selected) continue;
                // Custom blocks are not emitted on their own. Their content reaches the output
                // only when a selected reference points at them, because CreateChildV2DObjectList
                // checks only the Selected flag.
                if (block.BlockType == AcadImportBlock.AcadBlockType.CustomBlock) continue;
                foreach (AcadImportEntity entity in block.Entities)
                {
                    // An entity without a layer is treated as being on a selected layer.
                    if (entity.Layer != null && !entity.Layer.Selected) continue;
                    // Each entity gets its own try, so one failing conversion is logged and the
                    // remaining entities are still exported. The reference expansion further down
                    // runs outside this try.
                    try
                    {
                        V2DObject v2dObject = entity.CreateV2DObject();
                        // Moves block-local geometry so the block origin lands at (0,0). With
                        // origin (5,2,0), an entity point (7,3) becomes (2,1).
                        Matrix4 blockTransform = Matrix4.Translation(-block.Origin);
                        if (v2dObject != null)
                        {
                            v2dObject.Transform(blockTransform);
                            v2dObjList.Add(v2dObject);
                        }
    
                        // Multi-object entities add either a whole list or one extra object,
                        // chosen by DeliversObjectList, and both get the same block offset as the
                        // main object.
                        IMultiObjectEntity multiObjectEntity = entity as IMultiObjectEntity;
                        if (multiObjectEntity != null)
                        {
                            if (multiObjectEntity.DeliversObjectList)
                            {
                                V2DObjectList v2dObjectList = multiObjectEntity.CreateAdditionalV2DObjectList();
                                if (v2dObjectList != null)
                                {
                                    v2dObjectList.Transform(blockTransform);
                                    v2dObjList.AddRange(v2dObjectList);
                                }
                            }
                            else
                            {
                                V2DObject additionalV2DObject = 
                                    multiObjectEntity.CreateAdditionalV2DObject();
                                if (additionalV2DObject != null)
                                {
                                    additionalV2DObject.Transform(blockTransform);
                                    v2dObjList.Add(additionalV2DObject);
                                }
                            }
                        }
    
                    }
                    catch (Exception exc)
                    {
                        Logging.Log(this, "CreateV2DObjectList", exc, LoggingType.Error);
                    }
                }
                // Top-level references start with no container transformation, so each reference's
                // own matrix is used as the outermost one.
                CreateChildV2DObjectList(block.References, v2dObjList, block.Origin, null);
            }
    
            // Centres the collected geometry. A box with min (100,50), width 40 and height 20
            // gives the translation (-120,-60), which moves its centre to (0,0) before clipping to
            // the limits.
            if (hardCenterObjects)
            {
                BBox2 boundingBox = v2dObjList.GetBoundingBox();
                Vector2 translation = new Vector2(
                        -(boundingBox.min.x + 0.5 * boundingBox.Width),
                        -(boundingBox.min.y + 0.5 * boundingBox.Height));
                v2dObjList.Translate(translation);
                v2dObjList.ClipBounds(UPPER_LIMIT, LOWER_LIMIT);    
                v2dObjList.GetDrawingRect(null, null, GetDrawingRectFlags.NotIncludingGeoHooks);
            }
            return v2dObjList;
        }

        #region Internals

        /// <summary>
        /// Computes the same centring translation as CreateV2DObjectList for the given box, moves
        /// the box by it, and passes min and max to Clamp with the two limits. For a box with min
        /// (0,0), width 30000 and height 10, the translation is (-15000,-5).
        /// </summary>
        internal void ClipBounds(BBox2 bbox)
        {
            Vector2 translation = new Vector2(
                    -(bbox.min.x + 0.5 * bbox.Width),
                    -(bbox.min.y + 0.5 * bbox.Height));
            bbox.Translate(translation);
            bbox.min.Clamp(UPPER_LIMIT, LOWER_LIMIT);
            bbox.max.Clamp(UPPER_LIMIT, LOWER_LIMIT);
        }

        #endregion Internals

        #region CyDialogData Overrides
    
        /// <summary>
        /// Tells the dialog framework which dialog class edits this data.
        /// </summary>
        public override Type DialogType
        {
            get { return typeof(AcadImportDialog); }
        }
    
        /// <summary>
        /// The self check matters: CopyTo first clears the destination's lists, so copying onto
        /// itself would empty the lists it is about to read. Null throws, and so does any
        /// destination that is not an AcadImportData.
        /// </summary>
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (ReferenceEquals(destination, null))
                throw new BaseArgumentNullException("destination");
    
            if (ReferenceEquals(destination, this))
                return;
    
            AcadImportData destObject = destination as AcadImportData;
            if (destObject == null)
                throw new BaseArgumentException(
                    "Parameter has not type 'AcadImportData'.", "destination");
            CopyTo(destObject);
        }
    
        /// <summary>
        /// Returns false and leaves the options unchanged when the event carries no configuration
        /// category; otherwise the options load their own values.
        /// </summary>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory configCategory = eventArgs.ConfigCategory;
            if (configCategory == null)
                return false;
            m_importOptions.ReadDefaults(eventArgs);
            return true;
        }
    
        /// <summary>
        /// Returns false when there is no configuration category; otherwise returns whether
        /// PersistChanges succeeded after the options wrote their values.
        /// </summary>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory configCategory = eventArgs.ConfigCategory;
            if (configCategory == null)
                return false;
            m_importOptions.WriteDefaults(eventArgs);
            return configCategory.Configuration.PersistChanges();
        }
    
        /// <summary>
        /// Returns a deep copy through the copy constructor, so the clone's blocks and layers are
        /// independent objects.
        /// </summary>
        public override object Clone()
        {
            return new AcadImportData(this);
        }
    
        /// <summary>
        /// The key names must match those read by the serialization constructor. The parent view is
        /// not written.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("FileName", this.m_strFileName);
            info.AddValue("BlockList", this.m_blockList);
            info.AddValue("LayerList", this.m_layerList);
            info.AddValue("ImportOptions", this.m_importOptions);
        }
    
        /// <summary>
        /// Relinks deserialized block entities to the deserialized layer objects. This needs a
        /// non-null block list, which exists only if one was serialized.
        /// </summary>
        public override void OnDeserialization(object sender)
        {
            base.OnDeserialization(sender);
            m_blockList.RestoreReferences(m_layerList);
        }
        #endregion
    
        #region Private methods
    
        /// <summary>
        /// Replaces the destination's lists with clones of this object's blocks and layers.
        /// Existing destination lists are cleared and reused, and missing ones are created. The
        /// options are copied into the destination's own instance, while the parent view reference
        /// is shared.
        /// </summary>
        private void CopyTo(AcadImportData destination)
        {
            destination.m_strFileName = this.m_strFileName;
            if (destination.m_blockList != null)
                destination.m_blockList.Clear();
            else
                destination.m_blockList = new AcadImportBlockList();
            foreach (AcadImportBlock block in this.m_blockList)
                destination.m_blockList.Add((AcadImportBlock)block.Clone());
            if (destination.m_layerList != null)
                destination.m_layerList.Clear();
            else
                destination.m_layerList = new AcadImportLayerList();
            foreach (AcadImportLayer layer in this.m_layerList)
                destination.m_layerList.Add((AcadImportLayer)layer.Clone());
            // This must run after both lists are filled, so that cloned entities point at the
            // destination's cloned layers and not at this object's layers.
            destination.m_blockList.RestoreReferences(destination.m_layerList);
            if (destination.m_importOptions == null)
                destination.m_importOptions = new ImportOptions();
            this.m_importOptions.CopyValuesTo(destination.m_importOptions);
            destination.m_parentView = this.m_parentView;
        }
    
        /// <summary>
        /// Discards the previous data, shows a progress dialog, and opens the file. It builds one
        /// import layer per layer, then one import block per block, turning each visible entity
        /// into a scaled wrapper by trying one interface cast after another. Any exception is only
        /// logged, which can leave the lists null or partly filled. The document and the progress
        /// dialog are closed in all cases.
        /// </summary>
        private void ImportAcadFile(IWin32Window parentDialog)
        {
            if (m_blockList != null)
            {
                m_blockList.Dispose();
                m_blockList = null;
            }
            // Clearing both lists means a failed open leaves no stale data from an earlier import.
            m_layerList = null;
    
            CyProgressDialog progressDialog = new CyProgressDialog();
            progressDialog.Text = ResourceHelper.GetString("strAcadImportData");
            progressDialog.OverallText = ResourceHelper.GetString("strProgressReadFile");
            progressDialog.ShowBothBars = false;
            progressDialog.Show(parentDialog);
            // Lets the progress dialog paint before the blocking file open.
            System.Windows.Forms.Application.DoEvents();
    
            TeighaX.AcadDocument document = null;
            try
            {
                document = (TeighaX.AcadDocument)DxfImport.Application.Documents.Open(m_strFileName,
                                                                        true, string.Empty);
                if (document != null)
                {
                    progressDialog.OverallText = ResourceHelper.GetString("strProgressCreateLayer");
                    m_layerList = new AcadImportLayerList();
                    foreach (TeighaX.IAcadLayer layer in document.Layers)
                    {
                        if (layer == null)
                            continue;
                        AcadImportLayer importLayer = new AcadImportLayer(
                                                        layer.ObjectID, layer.Name);
                        m_layerList.Add(importLayer);
                    }
                    m_blockList = new AcadImportBlockList();
                    // The progress maximum is the total entity count over all blocks. The value at
                    // the top of the entity loop advances before the visibility check, so skipped
                    // entities still move the bar.
                    int nCount = 0;
                    foreach (TeighaX.IAcadBlock block in document.Blocks)
                    {
                        if (block != null)
                            nCount += block.Count;
                    }
                    progressDialog.OverallText = ResourceHelper.GetString("strProgressCreateEntity");
                    progressDialog.OverallMaximum = nCount;
                    progressDialog.OverallValue = 0;
                    foreach (TeighaX.IAcadBlock block in document.Blocks)
                    {
                        if (block == null)
                            continue;
                        // The origin is scaled like the entities, so subtracting it later gives
                        // scaled local coordinates. With scaling 2, an origin x of 5 becomes 10
                        // and an entity x of 7 becomes 14, leaving 4, which is 2 times (7 - 5).
                        Vector3 blockOrigin = ConvertArrayToVector3(block.Origin);
                        if (blockOrigin != null)
                            ScaleVector3(blockOrigin, m_importOptions.Scaling);
                        AcadImportBlock importBlock = new AcadImportBlock(block.ObjectID, 
                            block.Name, blockOrigin);
                        m_blockList.Add(importBlock);
                        foreach (TeighaX.IAcadEntity entity in block)
                        {
                            progressDialog.OverallValue++;
                            // Null and invisible entities are skipped, and each recognised type
                            // ends with continue, so the first matching cast below wins.
                            if (entity == null || !entity.Visible)
                                continue;
                            TeighaX.IAcadArc circularArc = entity as TeighaX.IAcadArc;
                            if (circularArc != null)
                            {
                                Vector3 center = ConvertArrayToVector3(circularArc.Center);
                                ScaleVector3(center, m_importOptions.Scaling);
                                Vector3 startPoint = ConvertArrayToVector3(circularArc.StartPoint);
                                ScaleVector3(startPoint, m_importOptions.Scaling);
                                Vector3 endPoint = ConvertArrayToVector3(circularArc.EndPoint);
                                ScaleVector3(endPoint, m_importOptions.Scaling);
                                // Normals are directions and are not scaled; only points and the
                                // radius are multiplied by the scaling factor.
                                Vector3 normal = ConvertArrayToVector3(circularArc.Normal);
                                AcadImportArc importArc = new AcadImportArc(entity,
                                        center, m_importOptions.Scaling * circularArc.Radius, 
                                        normal, startPoint, endPoint);
                                importArc.LineProps.LineColor = 
                                    ConvertRGBColor(circularArc.TrueColor);
                                importBlock.Entities.Add(importArc);
                                continue;
                            }
                            TeighaX.IAcadBlockReference blockReference = 
                                entity as TeighaX.IAcadBlockReference;
                            // References go into the block's References list instead of its
                            // Entities, so they are not counted as entities and are expanded only
                            // when the object list is built.
                            if (blockReference != null)
                            {
                                Vector3 insertionPoint = ConvertArrayToVector3(
                                                                blockReference.InsertionPoint);
                                ScaleVector3(insertionPoint, m_importOptions.Scaling);
                                AcadImportBlockReference importBlockReference = 
                                    new AcadImportBlockReference(blockReference, insertionPoint);
                                importBlock.References.Add(importBlockReference);
                                continue;
                            }
                            TeighaX.IAcadCircle circle = entity as TeighaX.IAcadCircle;
                            if (circle != null)
                            {
                                Vector3 circleCenter = ConvertArrayToVector3(circle.Center);
                                ScaleVector3(circleCenter, m_importOptions.Scaling);
                                Vector3 circleNormal = ConvertArrayToVector3(circle.Normal);
                                AcadImportCircle importCircle = 
                                    new AcadImportCircle(circle, circleCenter,
                                              m_importOptions.Scaling * circle.Radius, 
                                              circleNormal);
                                importCircle.LineProps.LineColor = 
                                                    ConvertRGBColor(circle.TrueColor);
                                importBlock.Entities.Add(importCircle);
                                continue;
                            }
                            TeighaX.IAcadEllipse ellipse = entity as TeighaX.IAcadEllipse;
                            if (ellipse != null)
                            {
                                Vector3 ellipseCenter = ConvertArrayToVector3(ellipse.Center);
                                ScaleVector3(ellipseCenter, m_importOptions.Scaling);
                                Vector3 ellipseStartPoint = 
                                    ConvertArrayToVector3(ellipse.StartPoint);
                                ScaleVector3(ellipseStartPoint, m_importOptions.Scaling);
                                Vector3 ellipseEndPoint = ConvertArrayToVector3(ellipse.EndPoint);
                                ScaleVector3(ellipseEndPoint, m_importOptions.Scaling);
                                Vector3 ellipseNormal = ConvertArrayToVector3(ellipse.Normal);
                                AcadImportEllipse importEllipse = 
                                    new AcadImportEllipse(ellipse, ellipseCenter,
                                          m_importOptions.Scaling * ellipse.MajorRadius, 
                                          m_importOptions.Scaling * ellipse.MinorRadius,
                                          ellipseStartPoint, ellipseEndPoint, ellipseNormal);
                                importEllipse.LineProps.LineColor = 
                                                        ConvertRGBColor(ellipse.TrueColor);
                                importBlock.Entities.Add(importEllipse);
                                continue;
                            }
                            TeighaX.IAcadPoint point = entity as TeighaX.IAcadPoint;
                            if (point != null)
                            {
                                Vector3 coordinates = ConvertArrayToVector3(point.Coordinates);
                                ScaleVector3(coordinates, m_importOptions.Scaling);
                                AcadImportPoint importPoint = 
                                    new AcadImportPoint(point, coordinates);
                                importBlock.Entities.Add(importPoint);
                                continue;
                            }
                            TeighaX.IAcadLine line = entity as TeighaX.IAcadLine;
                            if (line != null)
                            {
                                Vector3 startPoint = ConvertArrayToVector3(line.StartPoint);
                                ScaleVector3(startPoint, m_importOptions.Scaling);
                                Vector3 endPoint = ConvertArrayToVector3(line.EndPoint);
                                ScaleVector3(endPoint, m_importOptions.Scaling);
                                AcadImportLine importLine = 
                                    new AcadImportLine(line, startPoint, endPoint);
                                importLine.LineProps.LineColor = 
                                            ConvertRGBColor(line.TrueColor);
                                importBlock.Entities.Add(importLine);
                                continue;
                            }
                            TeighaX.IAcadLWPolyline lwPolyline = entity as TeighaX.IAcadLWPolyline;
                            if (lwPolyline != null)
                            {
                                Poly2 poly2 = ConvertArrayToPoly2(
                                            lwPolyline.Coordinates, lwPolyline.Closed);
                                // Polylines that are not valid after conversion are dropped
                                // without any log entry.
                                if (poly2.IsValid)
                                {
                                    ScalePoly2(poly2, m_importOptions.Scaling);
                                    AcadImportLWPolyLine importLWPolyLine = 
                                        new AcadImportLWPolyLine(lwPolyline, poly2);
                                    importLWPolyLine.LineProps.LineColor = 
                                                        ConvertRGBColor(lwPolyline.TrueColor);
                                    importBlock.Entities.Add(importLWPolyLine);
                                }
                                continue;
                            }
                            TeighaX.IAcadMText mText = entity as TeighaX.IAcadMText;
                            // MText with an empty string is not imported here and falls through to
                            // the remaining casts.
                            if ((mText != null) && (!string.IsNullOrEmpty(mText.TextString)))
                            {
                                Vector3 insertionPoint = ConvertArrayToVector3(
                                                                mText.InsertionPoint);
                                ScaleVector3(insertionPoint, m_importOptions.Scaling);
                                AcadImportMText importMText = 
                                    new AcadImportMText(mText, insertionPoint);
                                // Height is stored in world units, for example 2.5 at scaling 10
                                // gives 25. Font, world size against the parent view and position
                                // are then updated in that order, with position last.
                                importMText.TextData.Scaled = true;
                                importMText.TextData.WorldHeight = 
                                                mText.Height * m_importOptions.Scaling;
                                importMText.TextData.Color=ConvertRGBColor(mText.TrueColor);
                                importMText.UpdateFont();
                                importMText.UpdateWorldDimensions(m_parentView);
                                importMText.UpdatePosition();
                                importBlock.Entities.Add(importMText);
                                continue;
                            }
                            TeighaX.IAcadPolyline polyline = entity as TeighaX.IAcadPolyline;
                            if (polyline != null)
                            {
                                Poly3 poly3 = ConvertArrayToPoly3(polyline.Coordinates, 
                                                                    polyline.Closed, false);
                                if (poly3.IsValid)
                                {
                                    ScalePoly3(poly3, m_importOptions.Scaling);
                                    AcadImportPolyLine importPolyline =
                                        new AcadImportPolyLine(polyline, poly3);
                                    importPolyline.LineProps.LineColor = 
                                                            ConvertRGBColor(polyline.TrueColor);
                                    importBlock.Entities.Add(importPolyline);
                                }
                                continue;
                            }
                            TeighaX.IAcadSolid solid = entity as TeighaX.IAcadSolid;
                            if (solid != null)
                            {
                                // Solids are always passed in as closed and with bFix set, so
                                // ConvertArrayToPoly3 may reorder their corners or replace them
                                // with a bounding rectangle.
                                Poly3 poly3 = ConvertArrayToPoly3(solid.Coordinates, 
                                                                        true, true);
                                if (poly3.IsValid)
                                {
                                    ScalePoly3(poly3, m_importOptions.Scaling);
                                    AcadImportSolid importSolid =
                                        new AcadImportSolid(solid, poly3);
                                    importSolid.LineProps.LineColor = 
                                                        ConvertRGBColor(solid.TrueColor);
                                    // Solids use their color for both the outline and the fill.
                                    importSolid.FillProps.FillColor = 
                                                        ConvertRGBColor(solid.TrueColor);
                                    importBlock.Entities.Add(importSolid);
                                }
                                continue;
                            }
                            TeighaX.IAcadSpline spline = entity as TeighaX.IAcadSpline;
                            if (spline != null)
                            {
                                Poly3 poly3 = ConvertArrayToPoly3(
                                            spline.ControlPoints, spline.Closed, false);
                                ScalePoly3(poly3, m_importOptions.Scaling);
                                AcadImportSpline importSpline = 
                                    new AcadImportSpline(spline, poly3);
                                importSpline.LineProps.LineColor = 
                                    ConvertRGBColor(spline.TrueColor);
                                importBlock.Entities.Add(importSpline);
                                continue;
                            }
                            TeighaX.IAcadText text = entity as TeighaX.IAcadText;
                            if ((text != null) && (!string.IsNullOrEmpty(text.TextString)))
                            {
                                Vector3 insertionPoint = ConvertArrayToVector3(
                                                                text.InsertionPoint);
                                ScaleVector3(insertionPoint, m_importOptions.Scaling);
                                Vector3 alignmentPoint = ConvertArrayToVector3(
                                                            text.TextAlignmentPoint);
                                ScaleVector3(alignmentPoint, m_importOptions.Scaling);
                                AcadImportText importText =
                                    new AcadImportText(text, insertionPoint, alignmentPoint);
                                importText.TextData.Scaled = true;
                                // The text's own ScaleFactor is part of the world height: Height
                                // 2.5, ScaleFactor 0.8 and scaling 10 give 20.
                                importText.TextData.WorldHeight = 
                                    text.Height * text.ScaleFactor * m_importOptions.Scaling;
                                importText.TextData.Color = ConvertRGBColor(text.TrueColor);
                                importText.UpdateFont();
                                importText.UpdateWorldDimensions(m_parentView);
                                importText.UpdatePosition();
                                importBlock.Entities.Add(importText);
                                continue;
                            }
                            TeighaX.IAcadDimRotated dimRotated = entity as TeighaX.IAcadDimRotated;
                            TeighaX.IAcadDimAligned dimAligned = entity as TeighaX.IAcadDimAligned;
                            // Rotated and aligned dimensions share one wrapper. The scaling factor
                            // is handed to the wrapper instead of scaling points here, and the
                            // color comes from whichever cast succeeded.
                            if (dimRotated != null || dimAligned != null)
                            {
                                Color dColor = ConvertRGBColor(
                                          (dimRotated != null ? dimRotated.TrueColor : dimAligned.TrueColor));
                                AcadImportDimLine importDimLine = 
                                    new AcadImportDimLine(dimRotated ?? (TeighaX.IAcadEntity)dimAligned, 
                                                            dColor, m_importOptions.Scaling);
                                importDimLine.UpdateWorldDimensions(m_parentView);
                                importBlock.Entities.Add(importDimLine);
                            }
                        }
                    }
                    // Runs after all blocks and layers exist, so every entity can be linked to its
                    // layer object.
                    m_blockList.RestoreReferences(m_layerList);
                }
            }
            catch (Exception exc)
            {
                // Only the message is logged; the stack trace is not.
                Logging.Log(this, "ImportAcadFile", exc.Message, LoggingType.Error);
            }
            finally
            {
                // Close runs whether or not conversion threw, as long as the open returned a
                // document.
                if (document != null)
                    document.Close(Type.Missing, Type.Missing);
                progressDialog.Close();
            }
        }
    
        /// <summary>
        /// Priority order: no color object gives white, then IgnoreColors gives black, then the RGB
        /// value is used, with pure white and pure black exchanged when SwapBlackWhite is set.
        /// Channels are compared one by one because a Color built with FromArgb does not compare
        /// equal to the named Color.White or Color.Black with ==.
        /// </summary>
        private Color ConvertRGBColor(TeighaX.IAcadAcCmColor trueColor)
        {
            if (trueColor == null)
                return Color.White;
            if (m_importOptions.IgnoreColors)
                return Color.Black;
            Color color = Color.FromArgb(trueColor.Red, trueColor.Green, trueColor.Blue);
            if (m_importOptions.SwapBlackWhite)
            {
                if ((color.R == Color.White.R) && (color.G == Color.White.G) && (color.B == Color.White.B))
                    return Color.Black;
                if ((color.R == Color.Black.R) && (color.G == Color.Black.G) && (color.B == Color.Black.B))
                    return Color.White;
            }
            return color;
        }
    
        /// <summary>
        /// Accepts only a double array of exactly three values; anything else gives null.
        /// </summary>
        private static Vector3 ConvertArrayToVector3(object value)
        {
            double[] valueItems = value as double[];
            if ((valueItems != null) && (valueItems.Length == 3))
                return new Vector3(valueItems[0], valueItems[1], valueItems[2]);
            return null;
        }
    
        /// <summary>
        /// Reads x,y pairs, ignoring an odd trailing value. If the last point nearly equals the
        /// first, it is removed and the polygon is marked closed. For example, [0,0, 1,0, 1,1, 0,0]
        /// gives three points, closed. A value that is not a double array gives null, and an empty
        /// array gives a polygon without points.
        /// </summary>
        private static Poly2 ConvertArrayToPoly2(object value, bool bClosed)
        {
            double[] valueItems = value as double[];
            if (valueItems != null)
            {
                Poly2 poly2 = new Poly2();
                for (int i = 0; i < valueItems.Length - 1; i += 2)
                    poly2.Points.Add(new Vector2(valueItems[i], valueItems[i + 1]));
                poly2.Closed = bClosed;
                if ((poly2.PointCount > 0) && (poly2.Points[0].NearEqual(poly2.Points[poly2.PointCount - 1])))
                {
                    poly2.Points.RemoveAt(poly2.PointCount - 1);
                    poly2.Closed = true;
                }
                return poly2;
            }
            return null;
        }
    
        /// <summary>
        /// Reads x,y,z triples, ignoring one or two trailing values, and drops a repeated closing
        /// point just like the 2D version. With bFix, a self-intersecting four-point shape is
        /// repaired by trying corner swaps, and any shape still self-intersecting after that is
        /// replaced by its bounding rectangle.
        /// </summary>
        private static Poly3 ConvertArrayToPoly3(object value, bool bClosed, bool bFix)
        {
            double[] valueItems = value as double[];
            if (valueItems != null)
            {
                Poly3 poly3 = new Poly3();
                for (int i = 0; i < valueItems.Length - 2; i += 3)
                    poly3.Points.Add(new Vector3(valueItems[i], valueItems[i + 1], valueItems[i + 2]));
                poly3.Closed = bClosed;
                if ((poly3.PointCount > 0) 
                    && (poly3.Points[0].NearEqual(poly3.Points[poly3.PointCount - 1])))
                {
                    poly3.Points.RemoveAt(poly3.PointCount - 1);
                    poly3.Closed = true;
                }
                if (bFix)
                {
                    if (poly3.IsSelfIntersecting)
                    {
                        // Example: corners (0,0), (1,0), (0,1), (1,1) form a crossed shape;
                        // swapping points 2 and 3 gives (0,0), (1,0), (1,1), (0,1), a plain
                        // square, which is returned at once. Each failed swap is undone before the
                        // next one is tried, except the last.
                        if (poly3.PointCount == 4)
                        {
                            poly3.Points[2].Swap(poly3.Points[3]);
                            if (poly3.IsSelfIntersecting)
                            {
                                poly3.Points[2].Swap(poly3.Points[3]);
                                poly3.Points[1].Swap(poly3.Points[2]);
                                if (poly3.IsSelfIntersecting)
                                {
                                    poly3.Points[1].Swap(poly3.Points[2]);
                                    poly3.Points[0].Swap(poly3.Points[1]);
                                }
                                else
                                    return poly3;
                            }
                            else
                                return poly3;
                        }
                        // Reached by shapes with a point count other than four, and by four-point
                        // shapes that are still self-intersecting after all three swaps.
                        if (poly3.IsSelfIntersecting)
                        {
                            BBox3 bb = poly3.GetBBox();
                            // The fallback keeps only the extent of the shape, as an axis-aligned
                            // rectangle between the bounding-box corners.
                            return Poly3.CreateShapeRectangular(bb.min, bb.max);
                        }
                    }
                }
                return poly3;
            }
            return null;
        }
    
        /// <summary>
        /// These helpers return nothing, so the caller's own object is the one Scale acts on;
        /// scaling is the same factor on every axis.
        /// </summary>
        private static void ScaleVector3(Vector3 value, double scale)
        {
            value.Scale(scale, scale, scale);
        }
    
        private static void ScalePoly2(Poly2 value, double scale)
        {
            value.Scale(scale, scale);
        }
    
        private static void ScalePoly3(Poly3 value, double scale)
        {
            value.Scale(scale, scale, scale);
        }
    
        /// <summary>
        /// For each visible reference on a selected layer whose named block exists and is selected,
        /// it builds a matrix: minus the referenced block's origin, then the reference's own
        /// transformation, then the parent transformation if there is one. The block's entities on
        /// selected layers are transformed with it, and nested references recurse with it. Nothing
        /// is caught here, so an exception leaves CreateV2DObjectList.
        /// </summary>
        private void CreateChildV2DObjectList(AcadImportEntityList refList, 
                                V2DObjectList v2dObjList, Vector3 blockOrigin,
                                Matrix4 transformation)
        {
            foreach (AcadImportBlockReference refEntity in refList)
            {
                if (refEntity == null || !refEntity.Visible)
                    continue;
                if (refEntity.Layer != null && !refEntity.Layer.Selected)
                    continue;
                // The referenced block is looked up by name among all imported blocks; references
                // to names with no block are skipped.
                AcadImportBlock importBlock = m_blockList[refEntity.Name];
                if (importBlock == null || !importBlock.Selected)
                    continue;
                Matrix4 refTransform = refEntity.GetTransformation();
                Matrix4 containerTransform = 
                    (transformation != null ? 
                            (refTransform * transformation) : 
                            (Matrix4)refTransform.Clone());
                // The origin offset comes first, so a point at the referenced block's origin lands
                // exactly where the reference's transformation puts that block's origin.
                Matrix4 finalTransform = 
                    Matrix4.Translation(-importBlock.Origin) * containerTransform;
                foreach (AcadImportEntity entity in importBlock.Entities)
                {
                    if (entity.Layer != null && !entity.Layer.Selected)
                        continue;
                    V2DObject v2dObject = entity.CreateV2DObject();
                    if (v2dObject != null)
                    {
                        v2dObject.Transform(finalTransform);
                        v2dObjList.Add(v2dObject);
                    }
                }
                // Nested references receive the combined matrix, so each deeper level is placed
                // inside all of the references that contain it.
                CreateChildV2DObjectList(importBlock.References, v2dObjList, 
                    importBlock.Origin, finalTransform);
            }
        }
    
        #endregion
    }
}
