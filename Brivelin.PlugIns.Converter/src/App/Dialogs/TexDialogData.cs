#region Using Directives

using System;
using System.IO;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.IO;
using Brivelin.PlugIns.Converter;

#endregion

namespace App.Dialogs
{
    /// <summary>
    ///     The base data object class for the components are implemented here.
    ///     They are instanced within the plugin and are given to the user interface.
    /// </summary>
    internal class TexDialogData : CyDialogData, ICyDialogDefaultsProvider, ICyDialogPageProvider
    {
        #region Fields

        /// <summary>
        /// Defaults to true, so subfolders are searched until a stored value says otherwise.
        /// </summary>
        protected bool recursiveSearch = true;

        protected FileHandling fileHandling = FileHandling.Ask;

        protected string baseDirectory = string.Empty;
        protected string currentDirectory = string.Empty;
        protected string materialFile = string.Empty;

        #endregion
            
        #region Constructors an Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TexDialogData"/> class.
        /// </summary>
        internal TexDialogData()
        {
            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TexDialogData"/> class.
        /// </summary>
        /// <param name="data">The data.</param>
        internal TexDialogData(TexDialogData data)
        {
            // The copy-constructor fills the new instance entirely through the source's
            // CopyValuesTo, so any field left out there is left at its default in a clone.
            data.CopyValuesTo(this);
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // Clone is only as complete as CopyValuesTo; every field it copies, including
            // fileHandling, is carried over to the clone.
            return new TexDialogData(this);
        }

        /// <summary>
        /// Copies only the fields shared by all texture dialogs: search flag, file handling mode, both
        /// directories and the material file. A null destination throws; copying to
        /// itself, or to something that is not a TexDialogData, does nothing.
        /// </summary>
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (object.ReferenceEquals(destination, null))
            {
                throw new BaseArgumentNullException("destination");
            }

            // otherwise the test operation will corrupt the original source object:
            if (object.ReferenceEquals(destination, this))
            {
                // Copying onto itself would change nothing, so it returns before touching any
                // field.
                return;
            }

            var testDestination = destination as TexDialogData;

            if (object.ReferenceEquals(testDestination, null))
            {
                // A destination of another CyDialogData type is silently left unchanged instead of
                // throwing.
                return;
            }

            testDestination.recursiveSearch = this.recursiveSearch;
            testDestination.fileHandling = this.fileHandling;
            testDestination.baseDirectory = this.baseDirectory;
            testDestination.currentDirectory = this.currentDirectory;
            testDestination.materialFile = this.materialFile;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads the default from activated Configuration.
        /// </summary>
        /// <param name="eventArgs">The <see cref="DorneNo.CyGUI.Base.CyDialogDefaultsEventArgs"/> instance containing the category to save the options to.</param>
        public virtual bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            // Each option is applied only when it exists and has a non-null value, so missing
            // entries keep the field's current value rather than resetting it.
            var category = eventArgs.ConfigCategory;
            if (category == null)
            {
                return false;
            }

            CyConfigOption option;

            // read last material file
            option = category.Options["MaterialFile"];
            if (option != null && option.Value != null)
            {
                this.materialFile = (string)option.Value;
            }

            // recursive search
            option = category.Options["WithSubDirs"];
            if (option != null && option.Value != null)
            {
                // The unboxing casts here assume the stored value has exactly the field's type; a
                // value of another type throws InvalidCastException.
                this.recursiveSearch = (bool)option.Value;
            }

            option = category.Options["TargetDirectory"];
            if (option != null && option.Value != null)
            {
                this.baseDirectory = (string)option.Value;
            }

            // read file handle mode
            option = category.Options["FileHandling"];
            if (option != null && option.Value != null)
            {
                this.fileHandling = (FileHandling)option.Value;
            }
        
            // Returns true even when no option was found; false only when there is no category at
            // all.
            return true;
        }

        /// <summary>
        /// Writes the default to actvated Configuration.
        /// </summary>
        /// <param name="eventArgs">The <see cref="DorneNo.CyGUI.Base.CyDialogDefaultsEventArgs"/> instance containing the category to save the options to.</param>
        public virtual bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            var category = eventArgs.ConfigCategory;
            if (category == null)
            {
                return false;
            }

            // The indexer's second argument true is used for writing, while reading uses the
            // single-argument form; the null checks still cover an option not being returned.
            CyConfigOption option;

            // write last material file
            option = category.Options["MaterialFile", true];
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

            // persist changes
            return category.Configuration.PersistChanges();
        }

        /// <summary>
        /// Adds the dialog pages to the passed <see cref="DorneNo.CyGUI.Base.CyDialog"/> via <see cref="T:DorneNo.CyGUI.Base.CyDialogPageArgs"/>.
        /// </summary>
        /// <param name="args">The <see cref="T:DorneNo.CyGUI.Base.CyDialogPageArgs"/> instance containing the <see cref="DorneNo.CyGUI.Base.CyDialog"/> and a data reference object.</param>
        public virtual bool AddDialogPages(CyDialogPageArgs args)
        {
            // Adds no page of its own; subclasses override this to add theirs.
            return true;
        }

        #endregion

        #region Properties

        internal bool IncludeSubDirs
        {
            get { return this.recursiveSearch; }
            set { this.recursiveSearch = value; }
        }


        public string CurrentDirectory
        {
            get { return this.currentDirectory; }
            set { this.currentDirectory = value; }
        }

        public string BaseDirectory
        {
            get { return this.baseDirectory; }
            set { this.baseDirectory = value; }
        }

        public FileHandling FileHandle
        {
            get { return this.fileHandling; }
            set { this.fileHandling = value; }
        }

        public string MaterialFile
        {
            get
            {
                // A value starting with "*" is taken as relative to the default material path.
                // Remove(0, 2) drops two characters, so the marker is expected to be followed by
                // one separator, e.g. "*\wood.mat" gives "wood.mat" joined to that path. A value
                // shorter than two characters throws here.
                if(materialFile.StartsWith("*"))
                {
                    return Path.Combine(IOManager.IORegistry[CyFileType.Material].DefaultPaths.GetDefaultPath(),
                                        materialFile.Remove(0, 2));
                }
                // Any other value, including empty, is returned as stored; the setter stores
                // whatever it is given, so the "*" form is kept and expanded on each read.
                return materialFile;
            }
            set { this.materialFile = value; }
        }
        #endregion
    }
}
