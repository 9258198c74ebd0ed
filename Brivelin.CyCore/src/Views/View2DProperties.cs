/*
 * Holds the editable settings of a 2D view and moves them between a view manager, a property
 * dialog and stored configuration defaults. The settings are scale, how 3D mesh objects are drawn,
 * hidden-line sectioning, and the clip line and fill used by section views.
 * CreateDefaultPropertiesList seeds an instance from a ViewMan2D, AddDialogPages hands the
 * instance to a dialog page, and ReadDefaults and WriteDefaults map fields to named config
 * options. Copies go field by field through the private CopyValuesTo. The clip line and fill are
 * copied into the receiver's own instances, so each object owns and disposes its own pair.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;

namespace Brivelin.CyCore.Views
{
    [Serializable]
    public class View2DProperties : BaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
    {
        /// <summary>
        /// A newly constructed object starts with scale 1.0 and contour drawing on. ReadDefaults
        /// instead falls back to 100.0 and true when its options are absent.
        /// </summary>
        private double scale = 1.0;

        private bool exact3DObjects;

        private bool contour3DObjects = true;

        private bool sectionHiddenLine;

        private bool sectionView;

        /// <summary>
        /// Each instance builds its own clip line and fill from the shared defaults. Copies write
        /// into these objects instead of replacing them, and Dispose releases them.
        /// </summary>
        private LineProperties clipLineProps = new LineProperties(LineProperties.Default);

        private FillProperties clipFillProps = new FillProperties(FillProperties.DefaultHatch);

        private bool applyClipFillPropsGenerally;

        private bool m_disposed;

        public double Scale
        {
            get
            {
                return this.scale;
            }
            set
            {
                this.scale = value;
            }
        }

        public bool Exact3DObjects
        {
            get
            {
                return this.exact3DObjects;
            }
            set
            {
                this.exact3DObjects = value;
            }
        }

        public bool Contour3DObjects
        {
            get
            {
                return this.contour3DObjects;
            }
            set
            {
                this.contour3DObjects = value;
            }
        }

        public bool SectionHiddenLine
        {
            get
            {
                return this.sectionHiddenLine;
            }
            set
            {
                this.sectionHiddenLine = value;
            }
        }

        public bool SectionView
        {
            get
            {
                return this.sectionView;
            }
            set
            {
                this.sectionView = value;
            }
        }

        public LineProperties ClipLineProps
        {
            get
            {
                return this.clipLineProps;
            }
            set
            {
                this.clipLineProps = value;
            }
        }

        public FillProperties ClipFillProps
        {
            get
            {
                return this.clipFillProps;
            }
            set
            {
                this.clipFillProps = value;
            }
        }

        public bool ApplyClipFillPropsGenerally
        {
            get
            {
                return this.applyClipFillPropsGenerally;
            }
            set
            {
                this.applyClipFillPropsGenerally = value;
            }
        }

        /// <summary>
        /// The boolean only seeds SectionView; the clip line and fill keep their default-based
        /// values.
        /// </summary>
        public View2DProperties(bool isSectionView) : base(typeof(BView2D), 0)
        {
            this.sectionView = isSectionView;
        }

        /// <summary>
        /// The base copy runs first. Because the argument's static type is View2DProperties,
        /// overload resolution then picks the private CopyValuesTo, so every field, including the
        /// clip pair, is copied into this new object.
        /// </summary>
        public View2DProperties(View2DProperties source) : base(source)
        {
            source.CopyValuesTo(this);
        }

        /// <summary>
        /// Only the base constructor handles the serialized data here.
        /// </summary>
        protected View2DProperties(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// The clip pair is disposed only on the first call made with disposing true. The flag is
        /// set on any call, including calls with disposing false, so later calls skip the clip
        /// disposal. The finally block runs the base cleanup even if a clip dispose throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (!this.m_disposed)
                {
                    if (disposing)
                    {
                        if (this.clipLineProps != null)
                        {
                            this.clipLineProps.Dispose();
                        }
                        if (this.clipFillProps != null)
                        {
                            this.clipFillProps.Dispose();
                        }
                    }
                }
                this.m_disposed = true;
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        public static BasePropertiesCollList CreateDefaultPropertiesList(string viewName, ViewMan2D viewMan2D)
        {
            // A new list that receives exactly one properties object below.
            BasePropertiesCollList basePropertiesCollList = new BasePropertiesCollList(null, 1);
            View2DProperties view2DProperties = new View2DProperties(viewMan2D is ViewManSection);
            view2DProperties.ObjectName = viewName;
            view2DProperties.Scale = viewMan2D.Scale;
            // Each flag test masks RepresentationFlags and compares the result with the flag
            // itself. For flags holding only MeshObjectsContour, Contour3DObjects becomes true
            // while Exact3DObjects and SectionHiddenLine become false.
            view2DProperties.Exact3DObjects = ((viewMan2D.RepresentationFlags & ViewMan2D.Representation2D.MeshObjectsExact) == ViewMan2D.Representation2D.MeshObjectsExact);
            view2DProperties.Contour3DObjects = ((viewMan2D.RepresentationFlags & ViewMan2D.Representation2D.MeshObjectsContour) == ViewMan2D.Representation2D.MeshObjectsContour);
            view2DProperties.SectionHiddenLine = ((viewMan2D.RepresentationFlags & ViewMan2D.Representation2D.HiddenLineSection) == ViewMan2D.Representation2D.HiddenLineSection);
            // Only section view managers supply clip settings. Their values are copied into this
            // object's own clip line and fill, so the manager's objects are not shared.
            ViewManSection viewManSection = viewMan2D as ViewManSection;
            if (viewManSection != null)
            {
                view2DProperties.SectionView = true;
                view2DProperties.ClipLineProps.CopyValuesFrom(viewManSection.ClipLineProps);
                view2DProperties.ClipFillProps.CopyValuesFrom(viewManSection.ClipDefaultFillProps);
            }
            basePropertiesCollList.Add(view2DProperties);
            return basePropertiesCollList;
        }

        public override void CopyValuesTo(CyDialogData destination)
        {
            // Null throws, a self-copy returns with nothing to do, and any destination that is not
            // a View2DProperties throws before anything is written.
            if (object.ReferenceEquals(destination, null))
            {
                throw new BaseArgumentNullException("destination");
            }
            if (object.ReferenceEquals(destination, this))
            {
                return;
            }
            View2DProperties view2DProperties = destination as View2DProperties;
            if (view2DProperties == null)
            {
                throw new BaseArgumentException("Parameter has not type 'View2DProperties'.", "destination");
            }
            // The typed variable selects the private overload below, which does the field copy.
            this.CopyValuesTo(view2DProperties);
        }

        public bool AddDialogPages(CyDialogPageArgs args)
        {
            if (args == null)
            {
                return false;
            }
            // The page is given this instance as its data through SetDataReference. It is nested
            // under the parent node when one is given, otherwise added at the container's top
            // level. True reports that a page was added.
            View2DPropertiesPage view2DPropertiesPage = new View2DPropertiesPage();
            view2DPropertiesPage.SetDataReference(this);
            view2DPropertiesPage.ListImage = ResourceHelper.LoadBitmap("imgViewProperties32");
            view2DPropertiesPage.TreeImage = ResourceHelper.LoadBitmap("imgViewProperties16");
            if (args.ParentPageNode != null)
            {
                args.ParentPageNode.PageNodes.Add(view2DPropertiesPage);
            }
            else
            {
                args.PageContainer.PageNodes.Add(view2DPropertiesPage);
            }
            return true;
        }

        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            // Each option is read the same way: a missing option or a null value gives the
            // fallback shown, otherwise the stored value is unboxed with a cast, which throws if
            // it was stored as another type. SectionView and the clip pair are not read.
            CyConfigCategory configCategory = eventArgs.ConfigCategory;
            if (configCategory == null)
            {
                return false;
            }
            CyConfigOption cyConfigOption = configCategory.Options["Name"];
            if (cyConfigOption != null && cyConfigOption.Value != null)
            {
                this.objectName = (string)cyConfigOption.Value;
            }
            else
            {
                this.objectName = string.Empty;
            }
            cyConfigOption = configCategory.Options["Scale"];
            if (cyConfigOption != null && cyConfigOption.Value != null)
            {
                this.scale = (double)cyConfigOption.Value;
            }
            else
            {
                this.scale = 100.0;
            }
            cyConfigOption = configCategory.Options["Exact3DObjects"];
            if (cyConfigOption != null && cyConfigOption.Value != null)
            {
                this.exact3DObjects = (bool)cyConfigOption.Value;
            }
            else
            {
                this.exact3DObjects = false;
            }
            cyConfigOption = configCategory.Options["Contour3DObjects"];
            if (cyConfigOption != null && cyConfigOption.Value != null)
            {
                this.contour3DObjects = (bool)cyConfigOption.Value;
            }
            else
            {
                this.contour3DObjects = true;
            }
            cyConfigOption = configCategory.Options["SectionHiddenLine"];
            if (cyConfigOption != null && cyConfigOption.Value != null)
            {
                this.sectionHiddenLine = (bool)cyConfigOption.Value;
            }
            else
            {
                this.sectionHiddenLine = false;
            }
            cyConfigOption = configCategory.Options["ApplyClipFillPropsGenerally"];
            if (cyConfigOption != null && cyConfigOption.Value != null)
            {
                this.applyClipFillPropsGenerally = (bool)cyConfigOption.Value;
            }
            else
            {
                this.applyClipFillPropsGenerally = false;
            }
            return true;
        }

        /// <summary>
        /// Options are created when missing. The clip line and fill are not written.
        /// </summary>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory configCategory = eventArgs.ConfigCategory;
            if (configCategory == null)
            {
                return false;
            }
            CyConfigOption cyConfigOption = configCategory.Options["Name", true];
            if (cyConfigOption != null)
            {
                cyConfigOption.Value = this.objectName;
            }
            cyConfigOption = configCategory.Options["Scale", true];
            if (cyConfigOption != null)
            {
                cyConfigOption.Value = this.scale;
            }
            cyConfigOption = configCategory.Options["Exact3DObjects", true];
            if (cyConfigOption != null)
            {
                cyConfigOption.Value = this.exact3DObjects;
            }
            cyConfigOption = configCategory.Options["Contour3DObjects", true];
            if (cyConfigOption != null)
            {
                cyConfigOption.Value = this.contour3DObjects;
            }
            cyConfigOption = configCategory.Options["SectionHiddenLine", true];
            if (cyConfigOption != null)
            {
                cyConfigOption.Value = this.sectionHiddenLine;
            }
            cyConfigOption = configCategory.Options["ApplyClipFillPropsGenerally", true];
            if (cyConfigOption != null)
            {
                cyConfigOption.Value = this.applyClipFillPropsGenerally;
            }
            // The result is whatever PersistChanges reports, so true depends on the configuration
            // saving and not only on the options being set.
            return configCategory.Configuration.PersistChanges();
        }

        public override object Clone()
        {
            // The copy constructor copies every field and fills the clone's own clip line and
            // fill.
            return new View2DProperties(this);
        }

        /// <summary>
        /// Copies every field in place. The clip pair goes through CopyValuesFrom into the
        /// destination's existing objects, so neither object shares line or fill instances with the
        /// other.
        /// </summary>
        private void CopyValuesTo(View2DProperties view2DProps)
        {
            view2DProps.objectName = this.objectName;
            view2DProps.scale = this.scale;
            view2DProps.exact3DObjects = this.exact3DObjects;
            view2DProps.contour3DObjects = this.contour3DObjects;
            view2DProps.sectionHiddenLine = this.sectionHiddenLine;
            view2DProps.sectionView = this.sectionView;
            view2DProps.clipLineProps.CopyValuesFrom(this.clipLineProps);
            view2DProps.clipFillProps.CopyValuesFrom(this.clipFillProps);
            view2DProps.applyClipFillPropsGenerally = this.applyClipFillPropsGenerally;
        }
    }
}
