#region Using Directives

using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PlugIns.Converter;
using ResourceHelper = Brivelin.PlugIns.Converter.ResourceHelper;

#endregion

namespace App.Dialogs
{
    /// <summary>
    ///     Implemenatation of the plugin specific data object, that is passed to the UI via
    ///     The <see cref="ConvertTexToObjSettingsPage" />
    /// </summary>
    /// <seealso cref="DorneNo.CyGUI.Base.CyDialogData" />
    /// <seealso cref="DorneNo.CyGUI.Base.ICyDialogPageProvider" />
    /// <seealso cref="DorneNo.CyGUI.Base.ICyDialogDefaultsProvider" />
    internal class TexToObjDialogData : TexDialogData
    {
        #region Fields

        /// <summary>
        /// Output object dimensions; they are read from and written to the configuration as
        /// doubles.
        /// </summary>
        private double newDepth;

        private double newHeight;

        private bool keepAspectRatio;

        private double newWidth;
        private string objName;
        private bool bothSided;

        #endregion

        #region Constructors an Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="TexToObjDialogData" /> class and reads the
        ///     defaults from the application package configuration.
        /// </summary>
        internal TexToObjDialogData()
        {
            // The parameterless constructor loads the last saved defaults from this plugin's
            // application package category; whether a category was found or not, ReadDefaults'
            // result is ignored.
            var args = new CyDialogDefaultsEventArgs();
            args.ConfigCategory =
                GlobalConfig.Categories[
                    GlobalConfig.GetCategoryName(CyConfigCategoryType.ApplicationPackage, this)];
            ReadDefaults(args);
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="TexToObjDialogData" /> class.
        /// </summary>
        /// <param name="data">The data.</param>
        internal TexToObjDialogData(TexToObjDialogData data)
        {
            // Like the base copy-constructor, this bypasses ReadDefaults and takes every value
            // from the source via CopyValuesTo.
            data.CopyValuesTo(this);
        }
 
        #endregion

        #region Properties

        /// <summary>
        /// When true, RealHeight is derived from width instead of returning Height directly.
        /// </summary>
        public bool UseAspectRatio
        {
            get { return this.keepAspectRatio; }
            set { this.keepAspectRatio = value; }
        }

        public double Height
        {
            get { return this.newHeight; }
            set { this.newHeight = value; }
        }

        public double RealHeight
        {
            get
            {
                // A zero width returns newHeight here too, as the ratio below would be NaN.
                if (!this.keepAspectRatio || this.newWidth == 0.0)
                {
                    return this.newHeight;
                }

                // The ratio is taken from the same two fields it is applied to, so the result
                // equals newHeight, e.g. 4 / 2 = 2 and 2 * 2 = 4.
                double ratio = this.newHeight / this.newWidth;
                return this.newWidth * ratio;
            }
            // The setter writes newHeight directly and is the same as setting Height.
            set { this.newHeight = value; }
        }

        public double Depth
        {
            get { return this.newDepth; }
            set { this.newDepth = value; }
        }

        public double Width
        {
            get { return this.newWidth; }
            set { this.newWidth = value; }
        }

        public string Name
        {
            get { return this.objName; }
            set { this.objName = value; }
        }

        public bool BothSided
        {
            get { return this.bothSided; }
            set { this.bothSided = value; }
        }


        #endregion
        #region Methods

        /// <summary>
        ///     Clones this instance.
        /// </summary>
        /// <returns></returns>
        /// <seealso cref="DorneNo.CyGUI.Base.CyDialogData" />
        public override object Clone()
        {
            // Clone uses the copy-constructor, so it carries only what CopyValuesTo copies.
            return new TexToObjDialogData(this);
        }
        /// <summary>
        ///     Copies the values to destination.
        /// </summary>
        /// <param name="destination">The destination.</param>
        /// <seealso cref="DorneNo.CyGUI.Base.CyDialogData" />
        public override void CopyValuesTo(CyDialogData destination)
        {

            if (object.ReferenceEquals(destination, null))
            {
                throw new BaseArgumentNullException("destination");
            }

            // otherwise the test operation will corrupt the original source object:
            if (object.ReferenceEquals(destination, this))
            {
                return;
            }

            // Requires the full subclass; a plain TexDialogData destination receives nothing, not
            // even the shared base fields.
            var testDestination = destination as TexToObjDialogData;

            if (object.ReferenceEquals(testDestination, null))
            {
                return;
            }
            
            // Plugin-specific values are copied first, then the shared ones through the base
            // method. The base method's own type check passes because the destination is already
            // known to be a TexToObjDialogData.
            this.CopyPluginSpecificValues(testDestination);
            base.CopyValuesTo(testDestination);

        }

        /// <summary>
        /// objName is not copied, so clones and copies keep their own name.
        /// </summary>
        private void CopyPluginSpecificValues(TexToObjDialogData data)
        {
            data.newDepth = this.newDepth;
            data.newWidth = this.newWidth;
            data.newHeight = this.newHeight;
            data.keepAspectRatio = this.keepAspectRatio;
            data.bothSided = this.bothSided;
        }
        
        /// <summary>
        ///     Reads the default from activated Configuration.
        /// </summary>
        /// <param name="eventArgs">
        ///     The <see cref="DorneNo.CyGUI.Base.CyDialogDefaultsEventArgs" /> instance containing the
        ///     category to save the options to.
        /// </param>
        /// <seealso cref="DorneNo.CyGUI.Base.CyDialogData" />
        public override bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            // Dimensions are read first and the shared options afterward; the return value is the
            // base result, which only reports whether a category exists.
            var category = eventArgs.ConfigCategory;
            if (category == null)
            {
                return false;
            }

            CyConfigOption option;

            option = category.Options["Height"];
            if (option != null && option.Value != null)
            {
                // Values must be stored as doubles; a boxed int or float throws on this unboxing
                // cast.
                this.newHeight = (double) option.Value;
            }
            
            option = category.Options["Width"];
            if (option != null && option.Value != null)
            {
                this.newWidth = (double) option.Value;
            }
            
            option = category.Options["Depth"];
            if (option != null && option.Value != null)
            {
                this.newDepth = (double) option.Value;
            }

            // use keep aspect ration
            option = category.Options["UseAspectRatio"];
            if (option != null && option.Value != null)
            {
                this.keepAspectRatio = (bool) option.Value;
            }
        
            // finally read the base implementation
            return base.ReadDefaults(eventArgs);    
        }

        /// <summary>
        ///     Writes the default to actvated Configuration.
        /// </summary>
        /// <param name="eventArgs">
        ///     The <see cref="DorneNo.CyGUI.Base.CyDialogDefaultsEventArgs" /> instance containing the
        ///     category to save the options to.
        /// </param>
        /// <seealso cref="DorneNo.CyGUI.Base.CyDialogData" />
        public override bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            // With no category the subclass values are skipped, but the base is still called and
            // returns false for the same reason.
            var category = eventArgs.ConfigCategory;
            if (category != null)
            { 
                // write dimensions of output object
                CyConfigOption option = category.Options["Height", true];
                if (option != null)
                {
                    option.Value = this.newHeight;
                }
            
                option = category.Options["Width", true];
                if (option != null)
                {
                    option.Value = this.newWidth;
                }
            
                option = category.Options["Depth", true];
                if (option != null)
                {
                    option.Value = this.newDepth;
                }

                // write keep aspect ratio flag
                option = category.Options["UseAspectRatio", true];
                if (option != null)
                {
                    option.Value = this.keepAspectRatio;
                }

            }
            // The base call persists the configuration, so the dimension options written above are
            // saved together with the shared ones.
            return base.WriteDefaults(eventArgs);
        }

        /// <summary>
        ///     Adds the dialog pages to the passed <see cref="DorneNo.CyGUI.Base.CyDialog" /> via
        ///     <see cref="T:DorneNo.CyGUI.Base.CyDialogPageArgs" />.
        /// </summary>
        /// <param name="args">
        ///     The <see cref="T:DorneNo.CyGUI.Base.CyDialogPageArgs" /> instance containing the
        ///     <see cref="DorneNo.CyGUI.Base.CyDialog" /> and a data reference object.
        /// </param>
        /// <seealso cref="DorneNo.CyGUI.Base.CyDialogData" />
        public override bool AddDialogPages(CyDialogPageArgs args)
        {

            // Only args is checked; a null PageContainer with no parent node throws when the page
            // is added.
            if (args == null)
                return false;

            // create a new instance of the window page
            var conv = new ConvertTexToObjSettingsPage();

            // set the data reference object for the window that should manipulate
            conv.SetDataReference(this);

            // set the list image
            conv.ListImage = ResourceHelper.LoadBitmap("imgFolder");
            // add the page below the parent page if there is one, otherwise to the top level
            if (args.ParentPageNode != null)
            {
                // The page is nested under the given parent node when one is supplied, otherwise
                // placed at the top level.
                args.ParentPageNode.PageNodes.Add(conv);
            }
            else
            {
                args.PageContainer.PageNodes.Add(conv);
            }

            return true;
        }
        #endregion
        
    }
}
