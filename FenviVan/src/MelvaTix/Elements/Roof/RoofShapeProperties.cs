/*
 * Holds the shape settings for a roof dialog on top of the base roof style properties, adds
 * grouping, timber-work and truss values, and drives the dialog's 3D preview. Values move between
 * instances through the copy constructor and Clone, through CopyValuesTo and CopyValuesFrom (which
 * share FillValues), and through serialization, where GetObjectData writes named entries that the
 * load constructor reads back with fallbacks. RoofSections is a lazily built cache taken from the
 * section children of either the buffered roof shape or the parent, and setting the buffer or its
 * flag discards it. The preview branches on ShowSchematically: schematic mode builds a separate
 * BaseRoof from copied section data, while the other mode rebuilds the buffered shape itself with
 * solid geometry and shows its parts through ShowPreview. The public preview entry points catch
 * exceptions and log only the stack trace.
 */
namespace FenviVan.MelvaTix.Elements.Roof
{
    using System;
    using System.Runtime.Serialization;
    using System.Windows.Forms;
    using FenviVan.MelvaTix;
    using FenviVan.MelvaTix.IxreTia;
    using FenviVan.MelvaTix.Elements.Roof.Cladding;
    using Brivelin.CyAEC.Elements;
    using Brivelin.CyAEC.Elements.Roof;
    using Brivelin.CyCore;
    using Brivelin.CyCore.Collections;
    using Brivelin.CyGUI.Base;
    using Brivelin.CyMath;
    using Brivelin.PrilaZo;
    using Brivelin.PrilaZo.Configuration;
    using Brivelin.CyVisu.Public;

    /// <summary>
    /// Contains the shape properties of a roof.
    /// </summary>
    /// <remarks>Documented by Dev03, 2007-06-04</remarks>
    [Serializable]
    public partial class RoofShapeProperties : RoofStyleProperties, ICyDialogPreviewProvider
    {
        #region fields

        /// <summary>
        /// Holds register locale data<see cref="RoofSectionList"/> object.
        /// </summary>
        /// <remarks>Documented by Dev03, 2007-06-04</remarks>
        private RoofSectionList m_roofSections;

        /// <summary>
        /// Holds register locale data <see cref="BaseRoofShape"/> object.
        /// </summary>
        /// <remarks>Documented by Dev03, 2007-06-04</remarks>
        private BaseRoofShape m_theRoofBuffer;

        /// <summary>
        /// Determines whether to use the buffer for load and save.
        /// </summary>
        /// <remarks>Documented by Dev03, 2007-07-19</remarks>
        private bool m_saveRoofSectionsToBuffer;

        /// <summary>
        /// True if part of a group.
        /// </summary>
        private int m_isMergeGroupElement;

        /// <summary>
        /// Determines if the truss data can be edit on the property sheet, or if it is only readable.
        /// </summary>
        private bool m_isFreeTimberWork;

        /// <summary>
        /// Persisted by GetObjectData and read back by the load constructor under the same key
        /// names; the initializers below are the values an instance keeps when it is not loaded
        /// from a stream or when loading stops before reaching a key.
        /// </summary>
        private bool isHallConstruction;
        private double trussWith = 0.2;
        private double trussHeight = 0.8;
        private double trussPitchTopEdge = 0.2617993877991494;
        private double trussE1 = 4;
        private double trussE = 5;

        /// <summary>
        /// Plain accessors with no range checks; the values they expose are copied by the copy
        /// constructor and FillValues and are persisted on serialization.
        /// </summary>
        public bool IsHallConstruction
        {
            get { return isHallConstruction; }
            set { isHallConstruction = value; }
        }

        public double TrussWith
        {
            get { return trussWith; }
            set { trussWith = value; }
        }

        public double TrussHeight
        {
            get { return trussHeight; }
            set { trussHeight = value; }
        }

        public double TrussPitchTopEdge
        {
            get { return trussPitchTopEdge; }
            set { trussPitchTopEdge = value; }
        }

        public double TrussE1
        {
            get { return trussE1; }
            set { trussE1 = value; }
        }

        public double TrussE
        {
            get { return trussE; }
            set { trussE = value; }
        }

        #endregion

        #region constructors

        /// <summary>
        /// Wraps the base default section in an IxreTia.Section with an empty Guid, initializes it,
        /// and creates default materials when the material list exists but is empty.
        /// </summary>
        public RoofShapeProperties()
            : base(typeof(BaseRoofShape))
        {
            // Reads base.DefaultSection directly because this class's own DefaultSection getter
            // casts with as and would yield null while the base still holds a section of another
            // type.
            DefaultSection = new IxreTia.Section(base.DefaultSection, Guid.Empty);
            DefaultSection.Init();
            // A null materials list skips default creation, and a list that already has entries is
            // left unchanged; only a non-null list with zero entries triggers
            // CreateDefaultMaterials.
            if (materials != null && materials.Count < 1)
            {
                CreateDefaultMaterials();
            }
        }

        /// <summary>
        /// Takes the given section as it is, without calling Init and without creating default
        /// materials.
        /// </summary>
        public RoofShapeProperties(IxreTia.Section defaultSection)
            : base(typeof(BaseRoofShape))
        {
            DefaultSection = defaultSection;
        }

        /// <summary>
        /// Copyconstructor: initializes a new instance of the <see cref="RoofShapeProperties"/> class.
        /// </summary>
        /// <param name="source"><see cref="RoofShapeProperties"/> object which should be used to initialize the new object.</param>
        /// <remarks>Documented by Dev03, 2007-06-04</remarks>
        public RoofShapeProperties(RoofShapeProperties source)
            : base((RoofStyleProperties)source)
        {
            // The section cache is not shared with the source, so the copy rebuilds it on first
            // RoofSections access; the buffer and its flag are not copied either, so the copy
            // starts with a null buffer and false flag and reads sections from Parent.
            m_roofSections = null;
            m_isMergeGroupElement = source.m_isMergeGroupElement;
            m_isFreeTimberWork = source.m_isFreeTimberWork;
            isHallConstruction = source.isHallConstruction;
            trussWith = source.trussWith;
            trussHeight = source.trussHeight;
            trussPitchTopEdge = source.trussPitchTopEdge;
            trussE1 = source.trussE1;
            trussE = source.trussE;
        }

        /// <summary>
        /// Load-Constructor: reads the property data from an xml stream
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public RoofShapeProperties(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Each older key is read in its own try, so a stream that lacks it still loads, with
            // IsMergeGroupElement falling back to 0 and IsFreeTimberWork to true.
            try
            {
                this.m_isMergeGroupElement = (int)info.GetValue("IsMergeGroupElement", typeof(int));
            }
            catch
            {
                this.m_isMergeGroupElement = 0;
            }

            try
            {
                this.m_isFreeTimberWork = (bool)info.GetValue("IsFreeTimberWork", typeof(bool));
            }
            catch
            {
                this.m_isFreeTimberWork = true;
            }

            // All truss entries share one try, so reading stops at the first missing key: a stream
            // that lacks trussE1 keeps the loaded width, height and top-edge pitch but leaves
            // trussE1 at 4 and trussE at 5 from the field initializers.
            try
            {
                isHallConstruction = (bool)info.GetValue("isHallConstruction", typeof(bool));
                trussWith = (double)info.GetValue("trussWith", typeof(double));
                trussHeight = (double)info.GetValue("trussHeight", typeof(double));
                trussPitchTopEdge = (double)info.GetValue("trussPitchTopEdge", typeof(double));
                trussE1 = (double)info.GetValue("trussE1", typeof(double));
                trussE = (double)info.GetValue("trussE", typeof(double));
            }
            catch { }
        }

        /// <summary>
        /// Allows an object to control its own serialization, typically used
        /// for deserialization.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Drops the section cache before the base writes its data, so if the base reads
            // RoofSections while writing it gets a list rebuilt from the current roof shape rather
            // than a stale one.
            ClearBuffer();
            // Let the base class write its properties
            base.GetObjectData(info, context);

            // Let us write our own ones
            info.AddValue("IsMergeGroupElement", this.m_isMergeGroupElement);

            // Let us write our own ones
            info.AddValue("IsFreeTimberWork", this.m_isFreeTimberWork);

            // These key strings must match the load constructor exactly, including the lowercase
            // spelling, or the truss block stops at the mismatched key when reading.
            info.AddValue("isHallConstruction", isHallConstruction);
            info.AddValue("trussWith", trussWith);
            info.AddValue("trussHeight", trussHeight);
            info.AddValue("trussPitchTopEdge", trussPitchTopEdge);
            info.AddValue("trussE1", trussE1);
            info.AddValue("trussE", trussE);
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Implements <see cref="ICloneable"/> interface: Clone method.
        /// </summary>
        /// <returns>Cloned object.</returns>
        /// <remarks>Documented by Dev03, 2007-06-04</remarks>
        public override object Clone()
        {
            // Goes through the copy constructor, so the clone has an empty section cache and no
            // roof buffer.
            return new RoofShapeProperties(this);
        }

        #endregion

        /// <summary>
        /// Actual the values of a from b.
        /// </summary>
        /// <param name="target">Data to write.</param>
        /// <param name="source">Data to read.</param>
        private static void FillValues(RoofShapeProperties target, RoofShapeProperties source)
        {
            // Does nothing when either side is null, which is the case when CopyValuesTo or
            // CopyValuesFrom receives an object that is not a RoofShapeProperties; then only the
            // base values are copied.
            if (target != null && source != null)
            {
                // Compares before overwriting, using reference equality on the buffer; for
                // example, when both sides share the same buffer and flag the target keeps its
                // cached section list.
                bool sectionSourceChanged = target.m_theRoofBuffer != source.m_theRoofBuffer
                    || target.m_saveRoofSectionsToBuffer != source.m_saveRoofSectionsToBuffer;
                target.m_theRoofBuffer = source.m_theRoofBuffer;
                target.m_isMergeGroupElement = source.m_isMergeGroupElement;
                target.m_isFreeTimberWork = source.m_isFreeTimberWork;
                target.isHallConstruction = source.isHallConstruction;
                target.trussWith = source.trussWith;
                target.trussHeight = source.trussHeight;
                target.trussPitchTopEdge = source.trussPitchTopEdge;
                target.trussE1 = source.trussE1;
                target.trussE = source.trussE;
                // The buffer flag is copied directly; the section cache is cleared only when the
                // buffer or the flag differ.
                target.m_saveRoofSectionsToBuffer = source.m_saveRoofSectionsToBuffer;
                if (sectionSourceChanged)
                {
                    target.ClearBuffer();
                }
            }
        }

        #region ICyDialogData Members

        /// <summary>
        /// See base documentation.
        /// </summary>
        /// <param name="destination">See base documentation.</param>
        /// <remarks>Documented by Dev05, 2007-07-20</remarks>
        public override void CopyValuesTo(CyDialogData destination)
        {
            // The base copies its values first, then FillValues adds this class's fields, so the
            // derived fields are written after the base ones.
            base.CopyValuesTo(destination);
            FillValues(destination as RoofShapeProperties, this);
        }

        /// <summary>
        /// See base documentation.
        /// </summary>
        /// <param name="source">See base documentation.</param>
        /// <remarks>Documented by Dev05, 2007-07-20</remarks>
        public override void CopyValuesFrom(CyDialogData source)
        {
            // Same order as CopyValuesTo with the roles swapped: this instance is the target and
            // the argument is the source.
            base.CopyValuesFrom(source);
            FillValues(this, source as RoofShapeProperties);
        }

        #endregion

        /// <summary>
        /// Gets the preview roof.
        /// </summary>
        /// <returns>A <see cref="BaseRoof"/> object (the preview roof).</returns>
        /// <remarks>Documented by Dev08, 2007-07-05</remarks>
        private BaseRoof GetPreviewRoof()
        {
            // Schematic mode builds a new BaseRoof from a copy of these settings, filled with the
            // current sections of the buffered shape; with no buffer it returns null and sets
            // nothing.
            if (ShowSchematically)
            {
                BaseRoof roof = null;
                // roof shape
                BaseRoofShape roofShape = this.m_theRoofBuffer;
                if (roofShape != null)
                {
                    // take the data
                    roofShape.ApplyDataToRoofShape(this);

                    // create a copy of these settings
                    RoofStyleProperties roofShapeProps = new RoofStyleProperties(this);
                    // The copied settings still carry this instance's section list, so it is
                    // emptied and refilled only from the buffered shape's section children.
                    roofShapeProps.RoofSections.Clear();

                    // copy the sections
                    BaseObjectCollList sections = roofShape.FindChildren(typeof(BaseRoofSection), false);
                    foreach (BaseRoofSection section in sections)
                    {
                        roofShapeProps.RoofSections.Add(section.SectionProperties.Data);
                    }

                    // create a preview roof
                    roof = new BaseRoof(roofShapeProps, true);
                    // PreviewObject and the viewport Tag point at the new roof, so a later
                    // UpdatePreviewObject can reuse it through GetExistingPreviewRoof.
                    PreviewObject = roof;
                    roof.Rebuild();
                    this.Preview3D.Tag = PreviewObject;
                }
                return roof;
            }
            else
            {
                // Non-schematic mode rebuilds the buffered shape itself instead of building a
                // separate roof.
                return this.GetPreviewRoof_Ex();
            }
        }

        /// <summary>
        /// Gets the existing preview roof. The existing preview roof simply held and its settings are updated.
        /// </summary>
        /// <remarks>Documented by Dev08, 2007-07-05</remarks>
        private void GetExistingPreviewRoof()
        {
            // Reuses the roof already held in PreviewObject and only refreshes its data and
            // sections; nothing happens when PreviewObject is not a BaseRoof or no buffer is set.
            if (ShowSchematically)
            {
                 BaseRoof roof = this.PreviewObject as BaseRoof;
                if (roof != null)
                {
                    // roof shape
                    BaseRoofShape roofShape = this.m_theRoofBuffer;
                    if (roofShape != null)
                    {
                        // take the data
                        roofShape.ApplyDataToRoofShape(this);

                        RoofStyleProperties roofShapeProps = roof.RoofProps as RoofStyleProperties;
                        // Emptied before the refill so that sections removed from the buffered
                        // shape do not remain in the preview.
                        roofShapeProps.RoofSections.Clear();

                        // copy the sections
                        BaseObjectCollList sections = roofShape.FindChildren(typeof(BaseRoofSection), false);
                        foreach (BaseRoofSection section in sections)
                        {
                            roofShapeProps.RoofSections.Add(section.SectionProperties.Data);
                        }

                        roof.Rebuild();
                    }
                }
            }
            else
            {
                this.GetExistingPreviewRoof_Ex();
            }
        }

        /// <summary>
        /// Creates the preview object.
        /// </summary>
        /// <remarks>Documented by Dev08, 2007-07-10</remarks>
        public void CreatePreviewObject()
        {
            // A null result from GetPreviewRoof (no buffer) makes the next call throw before
            // ClearScene runs, so the catch logs it and the scene keeps its previous content.
            if (ShowSchematically)
            {
                try
                {
                    BaseRoof roof = this.GetPreviewRoof();
                    Preview3D.Scene.ClearScene();
                    Preview3D.Scene.AddObject(roof.CreateVisualizationObject());
                    Preview3D.ShowAll();
                }
                catch (Exception ex)
                {
                    // Only the stack trace is logged, not the exception message.
                    Logging.Log(null, ex.StackTrace, LoggingType.Error);
                }
            }
            else
            {
                this.CreatePreviewObjectEx();
            }
        }

        /// <summary>
        /// Updates the preview object.
        /// </summary>
        /// <param name="eventArgs">See base documentation...</param>
        /// <remarks>Documented by Dev08, 2007-07-10</remarks>
        public void UpdatePreviewObject(CyDialogChangeEventArgs eventArgs)
        {
            if (ShowSchematically)
            {
                try
                {
                    if (Preview3D != null)
                    {
                        // A BaseRoofShapeEx left by the non-schematic path is dropped so that a
                        // schematic BaseRoof is built fresh instead of being updated in place.
                        if (this.PreviewObject is BaseRoofShapeEx)
                        {
                            this.PreviewObject = null;
                        }
                        // The first update or a discarded preview builds a new roof; otherwise the
                        // existing one is refreshed, which keeps the same object across edits.
                        if (this.PreviewObject == null)
                        {
                            this.PreviewObject = this.GetPreviewRoof();
                        }
                        else
                        {
                            this.GetExistingPreviewRoof();
                        }

                        // The scene is only cleared and redrawn when a BaseRoof exists, so a
                        // failed or null build leaves the previous view in place.
                        BaseRoof roof = this.PreviewObject as BaseRoof;
                        if (roof != null)
                        {
                            Preview3D.Scene.ClearScene();
                            Preview3D.Scene.AddObject(roof.CreateVisualizationObject());
                            Preview3D.Refresh();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logging.Log(null, ex.StackTrace, LoggingType.Error);
                }
            }
            else
            {
                // The other mode has its own update, which keeps only BaseRoofShapeEx previews.
                this.UpdatePreviewObjectEx(eventArgs);
            }
        }

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether this instance is free timber work.
        /// </summary>
        /// <value>
        /// 	<c>True</c> if this instance is free timber work; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>Documented by Dev08, 2007-09-05</remarks>
        public bool IsFreeTimberWork
        {
            get { return m_isFreeTimberWork; }
            set { m_isFreeTimberWork = value; }
        }

        /// <summary>
        /// Gets or Sets the DefaultSection object.
        /// </summary>
        /// <remarks>Documented by Dev03, 2007-02-26</remarks>
        public IxreTia.Section DefaultSection
        {
            // Returns null when the base holds a section that is not an IxreTia.Section.
            get 
            {
                return base.DefaultSection as IxreTia.Section;
            }
            set 
            {
                base.DefaultSection = value;
            }
        }

        /// <summary>
        /// Gets or sets the roof buffer.
        /// </summary>
        /// <value>The roof buffer.</value>
        public BaseRoofShape TheRoofBuffer
        {
            get { return this.m_theRoofBuffer; }
            // Setting the buffer always drops the section cache, even when the same object is
            // assigned again, so the next RoofSections access reads from it.
            set
            {
                this.m_theRoofBuffer = value;
                this.ClearBuffer();
            }
        }

        /// <summary>
        /// Gets or sets the value whether the roof buffer should be used for
        /// Load and Save.
        /// </summary>
        /// <remarks>Documented by Dev08, 2007-07-19</remarks>
        internal bool SaveRoofSectionsToBuffer
        {
            get { return this.m_saveRoofSectionsToBuffer; }
            // Changing the flag switches where RoofSections reads from, so the cache is dropped to
            // force a rebuild from the newly chosen source.
            set
            {
                this.m_saveRoofSectionsToBuffer = value;
                this.ClearBuffer();
            }
        }
        #endregion

        /// <summary>
        /// Gets or sets the is part of a group value.
        /// </summary>
        /// <value>See <see cref="m_isMergeGroupElement"/> value.</value>
        /// <remarks>Documented by Dev05, 2007-07-10</remarks>
        public int IsMergeGroupElement
        {
            // Stored as an int; the load constructor falls back to 0 when the key is missing.
            get { return this.m_isMergeGroupElement; }
            set { this.m_isMergeGroupElement = value; }
        }

        #region ICyDialogPreviewProvider Members

        /// <summary>
        /// Gets the <see cref="RoofSectionList"/> object.
        /// </summary>
        /// <remarks>Documented by Dev03, 2007-06-04</remarks>
        public override RoofSectionList RoofSections
        {
            // Builds the list lazily and fills it only while it is empty, reading the buffered
            // shape when a buffer exists and the flag is set, and the parent shape otherwise; with
            // no usable source it returns an empty list.
            get
            {
                if (this.m_roofSections == null)
                {
                    this.m_roofSections = new RoofSectionList();
                }

                // Because the refill runs whenever the count is below one, an empty list is
                // scanned again on every access, including after a caller has cleared it.
                if (this.m_roofSections.Count < 1)
                {
                    BaseRoofShape roof = null;
                    if (this.m_theRoofBuffer != null && this.m_saveRoofSectionsToBuffer)
                    {
                        roof = this.m_theRoofBuffer;
                    }
                    else
                    {
                        roof = this.Parent as BaseRoofShape;
                    }

                    if (roof != null)
                    {
                        BaseObjectCollList sections = roof.FindChildren(typeof(BaseRoofSection), false);
                        foreach (BaseRoofSection section in sections)
                        {
                            // FillSectionData writes into the section's own data object, so
                            // ParentObject is saved and restored around it to keep the fill from
                            // replacing it.
                            IxreTia.Section sectionData = section.SectionProperties.Data;
                            object bo = sectionData.ParentObject;
                            section.FillSectionData(sectionData);
                            sectionData.ParentObject = bo;
                            // Links the data back to its section object; SetRoofSectionTransparent
                            // later uses this reference with FindRoofSection to locate the clicked
                            // section.
                            sectionData.BaseObjectReference = section.ObjectGuid;
                            // Skips a data object that is already in the list, so the same section
                            // data is not added twice.
                            if (!this.m_roofSections.Contains(sectionData))
                            {
                                this.m_roofSections.Add(sectionData);
                            }
                        }
                    }
                }

                return this.m_roofSections;
            }
        }

        #endregion

        #region ICyDialogPreviewProvider Members

        /// <summary>
        /// Clears the buffer.
        /// </summary>
        /// <remarks>Documented by Dev03, 2007-06-04</remarks>
        public void ClearBuffer()
        {
            // Only nulls the list; the next RoofSections access rebuilds it from the current
            // source.
            this.m_roofSections = null;
        }

        /// <summary>
        /// Shows the preview object in the wiewport
        /// </summary>
        /// <param name="previewRoof">A <see cref="BaseRoof"/> object.</param>
        /// <remarks>Documented by Dev08, 2007-07-24</remarks>
        private void ShowPreview(BaseRoof previewRoof)
        {
            // The non-schematic preview is shown part by part: the whole-roof visual is added only
            // when the default crease has no sheet profile data and cladding details are on, then
            // each bar element among its descendants is added.
            if (previewRoof is BaseRoofShapeEx)
            {
                BaseRoofShape roof = previewRoof as BaseRoofShape;
                Crease def = roof.ShapeProps.DefaultCrease as Crease;
                if(def.CurrentSheetProfileData == null && this.ShowCladdingDetails)
                {
                    this.Preview3D.Scene.AddObject(previewRoof.CreateVisualizationObject());
                }

                BaseObjectCollList childs = previewRoof.FindChildren(null, true);

                foreach (IBaseObject childObj in childs)
                {
                    AECElement child = (AECElement)childObj;
                    IBarNcBaseElement bar = child as IBarNcBaseElement;
                    if (bar != null)
                    {
                        SheetBaseElement sheet = child as SheetBaseElement;
                        // Together with the next condition: sheet elements are shown only when
                        // ShowCladdingDetails is set, and other bar elements only when
                        // ShowRoofStructure is set.
                        if (this.ShowCladdingDetails || sheet == null)
                        {
                            if (this.ShowRoofStructure || sheet != null)
                            {
                                ISceneNode node = child.CreateVisualizationObject();
                                this.Preview3D.Scene.AddObject(node);
                            }
                        }
                    }
                }

            }
            else
            {
                // Any other roof, such as the schematic BaseRoof, is added as a single visual.
                this.Preview3D.Scene.AddObject(previewRoof.CreateVisualizationObject());
            }
        }

        /// <summary>
        /// Actual the opacity to off for parent node and childs.
        /// </summary>
        /// <param name="parentNode"><see cref="ISceneNode"/> which is the parent.</param>
        /// <param name="clickedSection"><see cref="RoofSection"/> object.</param>
        public override void SetRoofSectionTransparent(ISceneNode parentNode, RoofSection clickedSection)
        {
            // After the base handling, and only when the default crease has sheet profile data,
            // all sheet elements of the clicked section's roof are made opaque, then the direct
            // child nodes of parentNode are made opaque and the sheets under the clicked section's
            // dormers transparent.
            base.SetRoofSectionTransparent(parentNode, clickedSection);
            Crease def = this.DefaultCrease as Crease;
            if (def.CurrentSheetProfileData != null)
            {
                BaseRoofShape roof = clickedSection.ParentObject as BaseRoofShape;
                if (roof != null)
                {
                    BaseObjectCollList childs = roof.FindChildren(null, true);
                    foreach (IBaseObject childObj in childs)
                    {
                        BaseObject child = (BaseObject)childObj;
                        SheetBaseElement sheet = child as SheetBaseElement;
                        if (sheet != null)
                        {
                            ISceneNode visSheet = sheet.GetVisualizationObject();
                            if(visSheet != null)
                            {
                                visSheet.Transparent = false;
                            }
                        }
                    }
                    // The clicked section is cast to IxreTia.Section to reach the
                    // BaseObjectReference that RoofSections stored, which links it back to the
                    // roof section object.
                    BaseRoofSection roofSec = roof.FindRoofSection(((IxreTia.Section)clickedSection).BaseObjectReference);
                    if (roofSec != null)
                    {
                        for (int i = 0; i < parentNode.ChildCount; i++)
                        {
                            ISceneNode child = parentNode.GetChild(i);
                            if (child != null)
                            {
                                child.Transparent = false;
                            }
                        }
                        BaseObjectCollList dormers = roofSec.FindChildren(null, true, typeof(BaseDormer));
                        foreach (IBaseObject dormObj in dormers)
                        {
                            BaseObject dorm = (BaseObject)dormObj;
                            SheetBaseElement sheet = dorm as SheetBaseElement;
                            if (sheet != null)
                            {
                                ISceneNode visSheet = sheet.GetVisualizationObject();
                                if (visSheet != null)
                                {
                                    visSheet.Transparent = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works on the buffered shape itself, not on a copy: the preview flag is set while
        /// surfaces and solid geometry are rebuilt and is reset in finally, whether the rebuild
        /// succeeds or not; any exception yields null.
        /// </summary>
        private BaseRoof GetPreviewRoof_Ex()
        {
            // roof shape
            BaseRoofShape roof = this.m_theRoofBuffer;
            try
            {
                roof.ApplyDataToRoofShape(this);

                roof.SetAsPreview(true);

                roof.RebuildSurfaces(true);
                roof.ConstructSolidGeometryEx(true, true, true);
                // The returned roof is the buffer object, so a PreviewObject set from this result
                // refers to the same shape as TheRoofBuffer.
                return roof;
            }
            catch
            {
                return null;
            }
            finally
            {
                if (roof != null)
                {
                    roof.SetAsPreview(false);
                }
            }
        }

        /// <summary>
        /// Reuses the preview roof held in PreviewObject when it is a BaseRoofShape, reapplying
        /// these settings and rebuilding it under the preview flag; exceptions are swallowed.
        /// </summary>
        private void GetExistingPreviewRoof_Ex()
        {
            BaseRoofShape roof = null;
            try
            {
                BaseRoof priv = this.PreviewObject as BaseRoof;
                if (priv != null)
                {
                    roof = priv as BaseRoofShape;

                    if (roof != null)
                    {
                        roof.SetAsPreview(true);
                        roof.ApplyDataToRoofShape(this);

                        RoofStyleProperties roofShapeProps = priv.RoofProps as RoofStyleProperties;
                        // Emptied before the rebuild so that the settings held by the preview roof
                        // keep no section data from the previous build.
                        roofShapeProps.RoofSections.Clear();

                        roof.RebuildSurfaces(true);

                        // Full solid geometry is built unless the dialog is in schematic mode, in
                        // which case all three construction options are turned off.
                        if (!this.ShowSchematically)
                        {
                            roof.ConstructSolidGeometryEx(true, true, true);
                        }
                        else
                        {
                            roof.ConstructSolidGeometryEx(false, false, false);
                        }
                    }
                }
            }
            catch
            { }
            finally
            {
                roof.SetAsPreview(false);
            }
        }

        /// <summary>
        /// The preview roof is shown through ShowPreview, so visibility follows the cladding and
        /// structure options, and it is stored in PreviewObject only after it is shown.
        /// </summary>
        public void CreatePreviewObjectEx()
        {
            try
            {
                if (!this.ShowSchematically)
                {
                    BaseRoof roof = this.GetPreviewRoof_Ex();
                    this.Preview3D.Tag = roof;
                    this.Preview3D.Scene.ClearScene();
                    this.ShowPreview(roof);
                    this.Preview3D.ShowAll();
                    this.PreviewObject = roof;
                }
                else
                {
                    // Schematic mode takes the same path as CreatePreviewObject, with its own
                    // catch so a failure there is logged without reaching the outer handler.
                    try
                    {
                        BaseRoof roof = this.GetPreviewRoof();
                        Preview3D.Scene.ClearScene();
                        Preview3D.Scene.AddObject(roof.CreateVisualizationObject());
                        Preview3D.ShowAll();
                    }
                    catch (Exception ex)
                    {
                        Logging.Log(null, ex.StackTrace, LoggingType.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.Error);
            }
        }

        /// <summary>
        /// The reverse of the schematic update: any preview that is not a BaseRoofShapeEx, such as
        /// a schematic BaseRoof, is dropped and rebuilt from the buffer.
        /// </summary>
        public void UpdatePreviewObjectEx(CyDialogChangeEventArgs eventArgs)
        {
            try
            {
                if (Preview3D != null)
                {
                    if (!(this.PreviewObject is BaseRoofShapeEx))
                    { this.PreviewObject = null; }
                    if (this.PreviewObject == null)
                    {
                        this.PreviewObject = this.GetPreviewRoof_Ex();
                    }
                    else
                    {
                        this.GetExistingPreviewRoof_Ex();
                    }

                    // Only a non-null preview redraws the scene; when GetPreviewRoof_Ex returned
                    // null the previous view stays.
                    BaseRoof roof = this.PreviewObject as BaseRoof;
                    if (roof != null)
                    {
                        this.Preview3D.Scene.ClearScene();
                        this.ShowPreview(roof);
                        this.Preview3D.Refresh();
                    }
                }
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex.StackTrace, LoggingType.Error);
            }
        }

        public override bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            // Returns the base result unchanged.
            bool runFlag = base.ReadDefaults(eventArgs);
            CyConfigCategory config = eventArgs.ConfigCategory;
            return runFlag;
        }

        public override bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            // The insert event with the check-object-type description is fired before the base
            // writes the defaults, and the base result is returned as it is.
            AECEvents.FireOnInsertBaseObject(this, new AECEventArgs(eventArgs.CurrentPage, eAECEventArgsDescription.eCheckObjectType));
            bool runFlag = base.WriteDefaults(eventArgs);
            CyConfigCategory config = eventArgs.ConfigCategory;
            return runFlag;
        }
        #endregion

        public virtual bool ChangeRoof(object sender, BaseRoofShape roof)
        {
            throw new Exception("error in changeroof");
        }

        /// <summary>
        /// Exposes the base class's section justification to callers in the same assembly.
        /// </summary>
        internal void JustifySections()
        {
            base.JustifyRoofSections();
        }
    }
}
