/*
 * Holds the settings of a 2D plan child, registered for BPlanChild2D with the Default subtype: a
 * scale, display flags and a back reference to the plan child. A dialog page is bound directly to
 * the instance, and the defaults hooks report on the configuration category they receive. The copy
 * constructor and CopyValuesTo copy the seven value fields but not the plan child reference.
 * Beyond the base data, serialization stores only FixedScale and Transparent.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyCore;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.Serialization;

namespace Brivelin.PlugIns.PlanComposition.PlanChild
{
    [Serializable()]
    public class PlanChild2DProperties : BaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
    {
        #region FIELDS
        
        /// <summary>
        /// Starting scale of 50 for new instances, also kept by deserialized ones because the scale
        /// is not read back.
        /// </summary>
        private double scale = 50.0;
        /// <summary>
        /// Not copied by the copy constructor or CopyValuesTo; each instance gets its own reference
        /// through PlanChild.
        /// </summary>
        private BPlanChild planChild;
        private bool fixedScale = false;
        private bool exact3DObjects = false;
        private bool contour3DObjects = true;
        private bool sectionHiddenLine = false;
        private bool sectionView = false;
        private bool transparent = false;

        #endregion FIELDS
        #region CONSTRUCTION

        // Ctor
        public PlanChild2DProperties() : base(typeof(BPlanChild2D), (int)BPlan2DSubTypes.Default)
        {
        }

        // Copy Ctor
        public PlanChild2DProperties(PlanChild2DProperties source) : base(source)
        {
            this.fixedScale = source.fixedScale;
            this.transparent = source.transparent;

            this.scale = source.scale;
            this.exact3DObjects = source.exact3DObjects;
            this.contour3DObjects = source.contour3DObjects;
            this.sectionHiddenLine = source.sectionHiddenLine;
            this.sectionView = source.sectionView;
        }

        // Deserialization
        protected PlanChild2DProperties(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Only these two values are read here; the other fields keep their initializer values,
            // matching what GetObjectData writes.
            this.fixedScale = (bool)info.GetValue("FixedScale", typeof(bool));
            this.transparent = (bool)info.GetValue("Transparent", typeof(bool));
        }

        /// <summary>
        /// ISerializable implementation.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The key names must match the ones read in the deserialization constructor.
            base.GetObjectData(info, context);
            info.AddValue("FixedScale", this.fixedScale);
            info.AddValue("Transparent", this.transparent);
        }

        #endregion CONSTRUCTION
        #region PROPERTIES

        // Scale
        public double Scale
        {
            get { return this.scale; }
            set { this.scale = value; }
        }

        public bool Exact3DObjects
        {
            get { return this.exact3DObjects; }
            set { this.exact3DObjects = value; }
        }

        public bool Contour3DObjects
        {
            get { return this.contour3DObjects; }
            set { this.contour3DObjects = value; }
        }

        public bool SectionHiddenLine
        {
            get { return this.sectionHiddenLine; }
            set { this.sectionHiddenLine = value; }
        }

        public bool SectionView
        {
            get { return this.sectionView; }
            set { this.sectionView = value; }
        }

        /// <summary>
        /// Determines, whether the scale should change (should be fixed) after the view is recreated due to a new paper size.
        /// </summary>
        public bool FixedScale
        {
            get { return this.fixedScale; }
            set { this.fixedScale = value; }
        }

        public BPlanChild PlanChild
        {
            get { return this.planChild; }
            set
            {
                // Null is ignored, so once a plan child is set it cannot be cleared through this
                // property.
                if (null != value)
                {
                    this.planChild = value;
                }
            }
        }

        #endregion PROPERTIES
        #region METHODS

        // CopyValuesTo
        public override void CopyValuesTo(CyDialogData destination)
        {
            // Null and wrong-type destinations throw, while copying onto itself returns without
            // doing anything.
            if (Object.ReferenceEquals(destination, null))
            {
                throw new BaseArgumentNullException("destination");
            }

            // Avoid self-assignment...
            if (Object.ReferenceEquals(destination, this))
            {
                return;
            }

            // Typecast...
            PlanChild2DProperties destProps = destination as PlanChild2DProperties;
            if (null == destProps)
            {
                throw new BaseArgumentException("Parameter has not type 'PlanChild2DProperties'.", "destination");
            }

            // Copy ref...
            destProps.fixedScale = this.fixedScale;
            destProps.transparent = this.transparent;

            // Copy val...
            destProps.scale = this.scale;
            destProps.exact3DObjects = this.exact3DObjects;
            destProps.contour3DObjects = this.contour3DObjects;
            destProps.sectionHiddenLine = this.sectionHiddenLine;
            destProps.sectionView = this.sectionView;
        }

        // ICyDialogPageProvider implementation

        public bool AddDialogPages(CyDialogPageArgs args)
        {
            if (null == args)
            {
                return false;
            }

            // The page is bound to this instance and edits its values directly.
            PlanChild2DPropertiesPage page = new PlanChild2DPropertiesPage();
            page.SetDataReference(this);
            page.ListImage = ResourceHelper.LoadBitmap("imgPlanChild2DProperties32");
            page.TreeImage = ResourceHelper.LoadBitmap("imgPlanChild2DProperties16");
            // The page goes under the given parent node when there is one, otherwise at the top
            // level of the container.
            if (null != args.ParentPageNode)
            {
                args.ParentPageNode.PageNodes.Add(page);
            }
            else
            {
                args.PageContainer.PageNodes.Add(page);
            }
            return true;
        }

        // Read defaults
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            // Returns false when the event carries no configuration category.
            CyConfigCategory configCat = eventArgs.ConfigCategory;
            if (null == configCat)
            {
                return false;
            }

            return true;
        }

        // Write defaults
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory configCat = eventArgs.ConfigCategory;
            if (null == configCat)
            {
                return false;
            }

            // Reports the result of persisting the configuration that owns the category, or false
            // when no category is given.
            return configCat.Configuration.PersistChanges();
        }

        // Clone
        public override object Clone()
        {
            // Goes through the copy constructor, so the clone has no plan child until one is
            // assigned.
            return new PlanChild2DProperties(this);
        }

        #endregion METHODS
    }
}
