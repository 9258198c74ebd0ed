using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows.Forms;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.Windows.Forms;

namespace Brivelin.PrilaZo.IO
{
    /// <summary>
    /// Provides a static class to manage system-wide IO attributes.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public sealed class IOManager
    {
        #region Constructor...


        /// <summary>
        /// Default constructor. Prevent initialization of a <see cref="IOManager"/> Object.
        /// </summary>
        private IOManager() {}

        #endregion


        #region Variables...


        private static bool initialized = false;

        #endregion


        #region Properties...


        private static readonly IOManagerProperties properties = new IOManagerProperties();

        /// <summary>
        /// The file registry of the <see cref="IOManager"/>. Holds registers for every supported file type,
        /// containing paths, file type descriptions, and localized names.
        /// </summary>
        public static IORegisterCollection IORegistry
        {
            [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
            get
            {
                return properties.IORegistry;
            }
        }

        /// <summary>
        /// Holds categorization information. Provides the user with easier viewing and filtering
        /// tools for individual file types.
        /// </summary>
        public static FileTypeCategoryList IOCategories
        {
            [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
            get
            {
                return properties.IOCategories;
            }
        }

        /// <summary>
        /// Gets whether or not the <see cref="IOManager"/> has been initialized.
        /// </summary>
        public static bool IsInitialized
        {
            get
            {
                return initialized;
            }
        }

        #endregion


        #region Methods...


        /// <summary>
        /// Initializes the <see cref="IOManager"/> with the default settings.
        /// </summary>
        public static void Initialize()
        {
            // Initialize default file types registry only if it wasn't already initialized.
            if (IORegistry.Count <= 0)
            {
                Array fileTypes = Enum.GetValues(typeof(CyFileType));
                foreach (CyFileType ft in fileTypes)
                {
                    // Other names of a value (Texture = Image, ...) share its register.
                    if(ft != CyFileType.Custom && ft != CyFileType.Unknown && IORegistry[ft] == null)
                        IORegistry.Add(new IORegister(ft));
                }

                // Manually enter file types and categorization tools.
#pragma warning disable 612
                IORegistry[CyFileType.Text].Loaders.Add(new TextLoader());
                IORegistry[CyFileType.Text].Writers.Add(new TextWriter());
#pragma warning restore 612
                IORegistry[CyFileType.Video].WritableFileTypes.Add(new FileTypeDescription(ResourceHelper.GetString("strVideoFileDescription"), ".avi"));
                
                // Create default image categories. Useful for commonly searched image categories.
                FileTypeCategory backgroundsCategory = new FileTypeCategory(FileTypeCategoryType.Backgrounds, CyFileType.Image, -1);
                IOCategories.Add(backgroundsCategory);

                FileTypeCategory normalMapsCategory = new FileTypeCategory(FileTypeCategoryType.NormalMaps, CyFileType.Image, -1);
                IOCategories.Add(normalMapsCategory);

                initialized = true;
            }
        }

        /// <summary>
        /// Forces the <see cref="IORegister"/> instances held in the <see cref="IORegistry"/> to update their supported file types.
        /// </summary>
        public static void UpdateSupportedFileTypes()
        {
            foreach (IORegister reg in IORegistry)
                reg.UpdateSupportedFileTypes();
        }


        /// <summary>
        /// Tries to guess what kind of file this is based on file type info.
        /// </summary>
        /// <param name="fileName">The name of the file.</param>
        /// <returns>The CyFileType of the file.</returns>
        public static CyFileType GetTypeOfFile(string fileName)
        {
            if (fileName == null || fileName == string.Empty)
                return CyFileType.Unknown;

            string extension = Path.GetExtension(fileName);
            if (extension == null || extension == string.Empty)
                return CyFileType.Unknown;

            // Each register knows its type; the custom ones added after the built-in types are Custom.
            foreach (IORegister ioReg in IORegistry)
            {
                foreach (FileTypeDescription ftd in ioReg.LoadableFileTypes)
                {
                    if (ftd.IncludesExtension(extension))
                    {
                        return ioReg.FileType;
                    }
                }
                foreach (FileTypeDescription ftd in ioReg.WritableFileTypes)
                {
                    if (ftd.IncludesExtension(extension))
                    {
                        return ioReg.FileType;
                    }
                }
            }
            return CyFileType.Unknown;
        }

        /// <summary>
        /// Tries to find the first loader in the file registry that supports
        /// a file represented by a given filename.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <returns>The loader, or null.</returns>
        public static ILoader FindLoaderByExtension(string fileName)
        {
            ILoader loader = null;
            foreach (IORegister ioReg in IORegistry)
            {
                loader = ioReg.FindLoaderByExtension(fileName);
                if (loader != null)
                    break;
            }
            return loader;
        }

        /// <summary>
        /// Tries to find the first loader in the file registry that supports
        /// a given file type description.
        /// </summary>
        /// <param name="filter">The file type description to match.</param>
        /// <returns>The loader, or null.</returns>
        public static ILoader FindLoaderByFilter(IFileTypeDescription filter)
        {
            ILoader loader = null;
            foreach (IORegister ioReg in IORegistry)
            {
                loader = ioReg.FindLoaderByFilter(filter);
                if (loader != null)
                    break;
            }
            return loader;
        }

        /// <summary>
        /// Tries to find the first loader in the file registry that supports
        /// any file type description included in a given descrition list.
        /// </summary>
        /// <param name="filterList">The file type description list to match.</param>
        /// <returns>The loader, or null.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0"), SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public static ILoader FindLoaderByFilter(IFileTypeDescriptionList filterList)
        {
            ILoader loader = null;
            foreach (IORegister ioReg in IORegistry)
            {
                loader = ioReg.FindLoaderByFilter(filterList);
                if (loader != null)
                    break;
            }
            return loader;
        }

        /// <summary>
        /// Tries to find the first <see cref="IORegister"/> whose loadable or writable
        /// file type descriptions can handle the extension of the given <paramref name="fileName"/>. 
        /// </summary>
        /// <param name="fileName">The name of the file, from which its extension is extracted.</param>
        /// <returns>
        /// The matching <see cref="IORegister"/>, or null if none was found.
        /// </returns>
        public static IORegister FindRegisterByExtension(string fileName)
        {
            if (fileName == null || fileName == string.Empty)
                return null;

            string extension = Path.GetExtension(fileName);
            if (extension == null || extension == string.Empty)
                return null;

            foreach (IORegister ioReg in IORegistry)
            {
                // Search loadable file type descriptions.
                foreach (FileTypeDescription ftd in ioReg.LoadableFileTypes)
                {
                    if (ftd.IncludesExtension(extension))
                    {
                        return ioReg;
                    }
                }

                // Search writable file type descriptions.
                foreach (FileTypeDescription ftd in ioReg.WritableFileTypes)
                {
                    if (ftd.IncludesExtension(extension))
                    {
                        return ioReg;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Checks if a header signature in the registry exists.
        /// </summary>
        /// <param name="headerSignature">
        /// The header signature, retrived from: <see cref="FileHeader.Signature"/>.
        /// </param>
        /// <returns>True, if the signature exists in the file registry against a valid <see cref="IBrivelinLoader"/>.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public static bool IsRegisteredSignature(FourCC headerSignature)
        {
            if (headerSignature == null)
                return false;

            if (headerSignature == BrivelinChunkIDs.CYG_CHUNK_ID_FILEHEAD ||
                headerSignature == BrivelinChunkIDs.CYG_CHUNK_ID_CYP_FILEHEAD ||
                headerSignature == BrivelinChunkIDs.CYG_CHUNK_ID_MAT_FILEHEAD ||
                headerSignature == BrivelinChunkIDs.CYG_CHUNK_ID_CYS_FILEHEAD ||
                headerSignature == BrivelinChunkIDs.CYG_CHUNK_ID_PATH_FILEHEAD)
                return true;

            foreach (IORegister ioReg in IORegistry)
            {
                foreach (ILoader loader in ioReg.Loaders)
                {
                    IBrivelinLoader cyLdr = loader as IBrivelinLoader;
                    if (cyLdr != null && cyLdr.Signature == headerSignature)
                        return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Loads the most recently used folders from a <see cref="CyConfigCategory"/> instance.
        /// </summary>
        /// <param name="category">The category to load from.</param>
        public static void LoadMRUPaths(CyConfigCategory category)
        {
            if (category == null)
                return;
            int index = 0;
            int id;
            foreach (IORegister ioReg in IORegistry)
            {
                id = (int)ioReg.FileType;
                if (ioReg.FileType == CyFileType.Custom)
                    id = index;
                CyConfigOption opt = category.Options[String.Format("MRUPath:{0}", id)];
                if (opt != null && opt.Value != null)
                {
                    ioReg.DefaultPaths.LastUsedPath = (string)opt.Value;
                }
                index++;
            }
        }
        
        /// <summary>
        /// Writes the most recently used folders to a <see cref="CyConfigCategory"/> instance.
        /// </summary>
        /// <param name="category">The category to write to.</param>
        public static void WriteMRUPaths(CyConfigCategory category)
        {
            if (category == null)
                return;
            int index = 0;
            int id;
            foreach (IORegister ioReg in IORegistry)
            {
                id = (int)ioReg.FileType;
                if (ioReg.FileType == CyFileType.Custom)
                    id = index;
                CyConfigOption opt = category.Options[String.Format("MRUPath:{0}", id), true];
                if (opt != null && !String.IsNullOrEmpty(ioReg.DefaultPaths.LastUsedPath))
                {
                    opt.Value = ioReg.DefaultPaths.LastUsedPath;
                }
                index++;
            }
        }
        
        /// <summary>
        /// Loads the favorite folders from a given <see cref="CyConfigCategory"/>.
        /// </summary>
        /// <param name="category">The category to load from.</param>
        public static void LoadFavPaths(CyConfigCategory category)
        {
            if (category == null)
                return;
            int index = 0;
            int id;
            foreach (IORegister ioReg in IORegistry)
            {
                id = (int)ioReg.FileType;
                if (ioReg.FileType == CyFileType.Custom)
                    id = index;
                try
                {
                    CyConfigCategory favFolderC = category.Categories[String.Format("FavPaths:{0}", id), false];
                    if (favFolderC == null)
                        continue;

                    ioReg.FavPaths.Clear();
                    int i = 0;
                    string p;
                    while (true)
                    {
                        p = favFolderC.GetValue(String.Format("FavPath{0}", i), String.Empty);
                        if (String.IsNullOrEmpty(p))
                            break;
                        ioReg.FavPaths.AddPath(p);
                        i++;
                    }
                }
                finally
                {
                    index++;
                }
            }
        }

        /// <summary>
        /// Writes the favorite folders to a given <see cref="CyConfigCategory"/>.
        /// </summary>
        /// <param name="category">The category to write to.</param>
        public static void WriteFavPaths(CyConfigCategory category)
        {
            if (category == null)
                return;
            int index = 0;
            int id;
            foreach (IORegister ioReg in IORegistry)
            {
                id = (int)ioReg.FileType;
                if (ioReg.FileType == CyFileType.Custom)
                    id = index;
                try
                {
                    CyConfigCategory favFolderC = category.Categories[String.Format("FavPaths:{0}", id), true];
                    if (favFolderC == null)
                        continue;

                    int i = 0;
                    foreach (PathListItem pli in ioReg.FavPaths)
                    {
                        if (!String.IsNullOrEmpty(pli.Path))
                        {
                            favFolderC.SetValue(String.Format("FavPath{0}", i), pli.Path);
                            i++;
                        }
                    }
                    favFolderC.SetValue(String.Format("FavPath{0}", i), String.Empty);
                }
                finally
                {
                    index++;
                }
            }
        }

        #endregion


        #region Nested types...


        private sealed class IOManagerProperties
        {
            private readonly IORegisterCollection ioRegistry;
            private readonly FileTypeCategoryList ioCategories;

            internal IOManagerProperties()
            {
                ioRegistry = new IORegisterCollection();
                ioCategories = new FileTypeCategoryList();
            }

            public IORegisterCollection IORegistry
            {
                get { return ioRegistry; }
            }

            public FileTypeCategoryList IOCategories
            {
                get { return ioCategories; }
            }
        }

        #endregion
    }
}
