#region Using Directives

using System;

using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PlugIns.Converter;
using ResourceHelper = Brivelin.PlugIns.Converter.ResourceHelper;

#endregion

namespace App.Dialogs
{
    /// <summary>
    /// Implemenatation of the plugin specific data object, that is passed to the UI via
    /// The <see cref="Brivelin.PlugIns.Converter.ConvertTexToMatSettingsPage"/>
    /// </summary>
    /// <seealso cref="DorneNo.CyGUI.Base.CyDialogData" />
    /// <seealso cref="DorneNo.CyGUI.Base.ICyDialogPageProvider" />
    /// <seealso cref="DorneNo.CyGUI.Base.ICyDialogDefaultsProvider" />
    internal class TexToMatDialogData : TexDialogData
    {
        #region Fields

        /// <summary>
        /// Whether a normal map is generated; unlike the other subclass, every option here is read
        /// by this class itself without calling the base reader.
        /// </summary>
        private bool createNormalMap;
        #endregion

        #region Constructors an Destructors
        /// <summary>
        /// Initializes a new instance of the <see cref="TexToMatDialogData"/> class and reads the
        /// defaults from the application package configuration.
        /// </summary>
        internal TexToMatDialogData()
        {
            // Loads this plugin's stored defaults on construction; the success flag from
            // ReadDefaults is discarded.
            var args = new CyDialogDefaultsEventArgs();
            args.ConfigCategory =
                GlobalConfig.Categories[
                    GlobalConfig.GetCategoryName(CyConfigCategoryType.ApplicationPackage, this)];
            ReadDefaults(args);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TexToMatDialogData"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        internal TexToMatDialogData(TexToMatDialogData data) 
        {
            data.CopyValuesTo(this);
        }
        #endregion

        #region Properties
        public bool UseNormalMap
        {
            get { return this.createNormalMap; }
            set { this.createNormalMap = value; }
        }
        #endregion

        #region Methods


        #region Overrrides of CyDialogData
        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns></returns>
        /// <seealso cref="DorneNo.CyGUI.Base.CyDialogData" />
        public override object Clone()
        {
            return new TexToMatDialogData(this);
        }

        /// <summary>
        /// Copies the values to destination.
        /// </summary>
        /// <param name="destination">The destination.</param>
        /// <seealso cref="DorneNo.CyGUI.Base.CyDialogData" />
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (ReferenceEquals(destination, null))
            {
                throw new BaseArgumentNullException("destination");
            }

            // otherwise the test operation will corrupt the original source object:
            if (ReferenceEquals(destination, this))
            {
                return;
            }

            // Only a TexToMatDialogData destination receives values; any other type is left as it
            // is.
            var testDestination = destination as TexToMatDialogData;

            if (ReferenceEquals(testDestination, null))
            {
                return;
            }

            // The shared fields are copied here directly rather than through the base method.
            testDestination.recursiveSearch = this.recursiveSearch;
            testDestination.fileHandling = this.fileHandling;
            testDestination.baseDirectory = this.baseDirectory;
            testDestination.currentDirectory = this.currentDirectory;
            testDestination.materialFile = this.materialFile;

            testDestination.createNormalMap = createNormalMap;
        }

        /// <summary>
        /// Reads the default from activated Configuration.
        /// </summary>
        /// <param name="eventArgs">The <see cref="DorneNo.CyGUI.Base.CyDialogDefaultsEventArgs"/> instance containing the category to save the options to.</param>
        /// <seealso cref="DorneNo.CyGUI.Base.CyDialogData"/>
        public override bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            // Success turns false as soon as any option is missing, but reading continues so every
            // available option is still applied.
            var success = true;
            var category = eventArgs.ConfigCategory;
            if (category != null)
            {
                
                var option = category.Options["MaterialFile"];
                if (option == null)
                {
                    success = false;
                }
                else
                {
                    // Unlike the base reader, an existing option with a null value resets the
                    // field to a fixed default: empty strings, true for both flags, Ask for file
                    // handling.
                    this.materialFile = (option.Value != null) ? (string) option.Value : string.Empty;
                }

                option = category.Options["WithSubDirs"];
                if (option == null)
                {
                    success = false;
                }
                else
                {
                    this.recursiveSearch = (option.Value != null) ? (bool)option.Value : true;
                }

                option = category.Options["TargetDirectory"];
                if (option == null)
                {
                    success = false;
                }
                else
                {
                    this.baseDirectory = option.Value != null ? (string)option.Value : string.Empty;
                }

                option = category.Options["FileHandling"];
                if (option == null)
                {
                    success = false;
                }
                else
                {
                    this.fileHandling = (option.Value != null)
                        ? (FileHandling)option.Value
                        : FileHandling.Ask;
                }

                option = category.Options["UseNormalMap"];
                if (option == null)
                {
                    success = false;
                }
                else
                {
                    // A stored option with a null value means normal maps are enabled.
                    this.createNormalMap = (option.Value != null) ? (bool)option.Value : true;
                }
            }
            else
            {
                success = false;
            }
            
            // False when the category or any one of the five options is missing, even though the
            // rest were applied.
            return success;
        }

        /// <summary>
        /// Writes the default to actvated Configuration.
        /// </summary>
        /// <param name="eventArgs">The <see cref="DorneNo.CyGUI.Base.CyDialogDefaultsEventArgs"/> instance containing the category to save the options to.</param>
        public override bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            // This writes all five options itself and persists once; the base WriteDefaults is not
            // called.
            CyConfigCategory category = eventArgs.ConfigCategory;
            bool success;
            if (category != null)
            { 
                // write last material file
                CyConfigOption option = category.Options["MaterialFile", true];
                if (option != null)
                {
                    option.Value = this.materialFile;
                }

                // recursive search
                option = category.Options["WithSubDirs", true];
                if (option != null)
                {
                    option.Value = this.recursiveSearch;
                }

                // write target directory
                option = category.Options["TargetDirectory", true];
                if (option != null)
                {
                    option.Value = this.baseDirectory;
                }

                // write file handle mode
                option = category.Options["FileHandling", true];
                if (option != null)
                {
                    option.Value = this.fileHandling;
                }

                // save normal map option
                option = category.Options["UseNormalMap", true];
                if (option != null)
                {
                    option.Value = this.createNormalMap;
                }
            

                // persist changes
                success=category.Configuration.PersistChanges();
            }
            else
            {
                // Nothing is written or persisted without a category.
                success = false;
            }

            return success;
        }
        /// <summary>
        /// Adds the dialog pages to the passed <see cref="DorneNo.CyGUI.Base.CyDialog"/> via <see cref="T:DorneNo.CyGUI.Base.CyDialogPageArgs"/>.
        /// </summary>
        /// <param name="args">The <see cref="T:DorneNo.CyGUI.Base.CyDialogPageArgs"/> instance containing the <see cref="DorneNo.CyGUI.Base.CyDialog"/> and a data reference object.</param>
        /// <seealso cref="DorneNo.CyGUI.Base.CyDialogData"/>
        public override bool AddDialogPages(CyDialogPageArgs args)
        {
            // As in the object dialog, only args is null-checked before the page is added.
            if (args == null)
                return false;

// create a new instance of the window page
            var conv = new ConvertTexToMatSettingsPage();

            // set the data reference object for the window that should manipulate
            conv.SetDataReference(this);

            // set the list image
            conv.ListImage = ResourceHelper.LoadBitmap("imgFolder");
            // add the page below the parent page if there is one, otherwise to the top level
            if (args.ParentPageNode != null)
            {
                // Nested under the parent node when one exists, otherwise added at the top level.
                args.ParentPageNode.PageNodes.Add(conv);
            }
            else
            {
                args.PageContainer.PageNodes.Add(conv);
            }

            return true;
        }
        #endregion

        #endregion
    }
}
