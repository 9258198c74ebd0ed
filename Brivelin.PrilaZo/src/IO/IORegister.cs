using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows.Forms;
using Brivelin.PrilaZo.Windows.Forms;

namespace Brivelin.PrilaZo.IO
{
    /// <summary>
    /// Container class used to register and store information about different file types.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class IORegister
    {
        #region Constructors...

        /// <summary>
        /// Initializes a new instance of the <see cref="IORegister"/> class.
        /// </summary>
        /// <param name="fileType">The file type.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public IORegister(CyFileType fileType)
        {
            this.fileType = fileType;
            localizedFileTypeName = ResourceHelper.GetString(String.Format("strFile{0}", fileType));
            defaultPaths = new PathList();
            loadableFileTypes = new FileTypeDescriptionList();
            writableFileTypes = new FileTypeDescriptionList();
            loaders = new LoaderList();
            writers = new WriterList();
            fileDetailsFormat = ResourceHelper.GetString(String.Format("strDetailsFormat{0}", fileType));
            unknownFormat = ResourceHelper.GetString(String.Format("strUnknown{0}", fileType));
            favPaths = new PathList();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IORegister"/> class.
        /// </summary>
        /// <param name="localizedFileTypeName">A localized file type name.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public IORegister(string localizedFileTypeName)
        {
            fileType = CyFileType.Custom;
            this.localizedFileTypeName = localizedFileTypeName;
            defaultPaths = new PathList();
            loadableFileTypes = new FileTypeDescriptionList();
            writableFileTypes = new FileTypeDescriptionList();
            loaders = new LoaderList();
            writers = new WriterList();
            fileDetailsFormat = ResourceHelper.GetString("strUnknownAny");
            unknownFormat = ResourceHelper.GetString("strUnknownAny");
            favPaths = new PathList();
        }

        #endregion


        #region Variables...


        private readonly CyFileType fileType;
        private readonly string localizedFileTypeName;
        private readonly PathList defaultPaths;
        private readonly FileTypeDescriptionList loadableFileTypes;
        private readonly FileTypeDescriptionList writableFileTypes;
        private readonly LoaderList loaders;
        private readonly WriterList writers;

        private string fileDetailsFormat;
        private string unknownFormat;
        private readonly PathList favPaths;

        #endregion


        #region Properties...


        /// <summary>
        /// The enumerator that defines this instance.
        /// </summary>
        public CyFileType FileType
        {
            get { return fileType; }
        }

        /// <summary>
        /// The localized name for this file type.
        /// </summary>
        public string LocalizedFileTypeName
        {
            get { return localizedFileTypeName; }
        }

        /// <summary>
        /// The default paths for this file type.<br/>
        /// E.g. The preset path for this file type to be used by the file open and save dialog boxes.
        /// </summary>
        public PathList DefaultPaths
        {
            get { return defaultPaths; }
        }

        /// <summary>
        /// The file type descriptions that describe which files can be loaded and which relate to this file type.
        /// </summary>
        public FileTypeDescriptionList LoadableFileTypes
        {
            get { return loadableFileTypes; }
        }

        /// <summary>
        /// The files type descriptions that describe which files can be written and which relate to this file type.
        /// </summary>
        public FileTypeDescriptionList WritableFileTypes
        {
            get { return writableFileTypes; }
        }

        /// <summary>
        /// The loaders that can be used to read from files that relate to this file type.
        /// </summary>
        public LoaderList Loaders
        {
            get { return loaders; }
        }

        /// <summary>
        /// The writers that can be used to write to files that relate to this file type.
        /// </summary>
        public WriterList Writers
        {
            get { return writers; }
        }

        /// <summary>
        /// The format string used to describe detail information about a file of this type.
        /// </summary>
        public string FileDetailsFormat
        {
            get { return fileDetailsFormat; }
            set { fileDetailsFormat = value; }
        }

        /// <summary>
        /// The format string used to describe a file of this type whose details are unknown.
        /// </summary>
        public string UnknownFormat
        {
            get { return unknownFormat; }
            set { unknownFormat = value; }
        }

        /// <summary>
        /// The favorite paths that have been designated by the user for this file type.
        /// </summary>
        public PathList FavPaths
        {
            get { return favPaths; }
        }

        #endregion


        #region Methods...


        /// <summary>
        /// Updates the supported file type lists of contained loaders and writers
        /// only if they are not empty.
        /// </summary>
        public void UpdateSupportedFileTypes()
        {
            if (loaders != null && loaders.Count > 0 && loadableFileTypes != null)
            {
                if (loadableFileTypes.Count > 0)
                    loadableFileTypes.Clear();
                foreach (ILoader loader in loaders)
                {
                    foreach (IFileTypeDescription ftd in loader.SupportedFileTypes)
                        loadableFileTypes.Add(ftd);
                }
            }
            if (writers != null && writers.Count > 0 && writableFileTypes != null)
            {
                if (writableFileTypes.Count > 0)
                    writableFileTypes.Clear();
                foreach (IWriter writer in writers)
                {
                    foreach (IFileTypeDescription ftd in writer.SupportedFileTypes)
                        writableFileTypes.Add(ftd);
                }
            }
        }

        /// <summary>
        /// Gets the first loader that can handle a file with the extension of the given filename.
        /// </summary>
        /// <param name="fileName">The essential filename which exposes its extension.</param>
        /// <returns>The <see cref="ILoader"/> that can handle the specified <paramref name="fileName"/>,
        /// or <see langword="null"/> if not found.</returns>
        public ILoader FindLoaderByExtension(string fileName)
        {
            if (fileName == null || fileName.Length == 0)
                return null;
            string extension = GetExtension(fileName);
            if (extension == null || extension == String.Empty)
                return null;
            foreach (ILoader loader in loaders)
            {
                if (loader != null && loader.SupportedFileTypes.IncludesExtension(extension))
                    return loader;
            }
            return null;
        }

        /// <summary>
        /// Gets the first loader that can handle a file that matches with the specified
        /// <paramref name="filter"/>.
        /// </summary>
        /// <param name="filter">The <see cref="IFileTypeDescription"/> to test against.</param>
        /// <returns>
        /// The <see cref="ILoader"/> capable of loading files related to the filter, or
        /// <see langword="null"/> if none was found.
        /// </returns>
        public ILoader FindLoaderByFilter(IFileTypeDescription filter)
        {
            if (filter == null)
                return null;
            foreach (ILoader loader in loaders)
            {
                if (loader != null && loader.SupportedFileTypes.Contains(filter))
                    return loader;
            }
            return null;
        }

        /// <summary>
        /// Gets the first loader that can handle a file that matches a given <paramref name="filterList"/>.
        /// </summary>
        /// <param name="filterList">The <see cref="IFileTypeDescriptionList"/> to test against.</param>
        /// <returns>
        /// The <see cref="ILoader"/> capable of loading the filtered files, or <see langword="null"/> if none found.
        /// </returns>
        public ILoader FindLoaderByFilter(IFileTypeDescriptionList filterList)
        {
            if (filterList == null)
                return null;
            foreach (ILoader loader in loaders)
            {
                if (loader != null)
                {
                    foreach (IFileTypeDescription ftd in filterList)
                    {
                        if (loader.SupportedFileTypes.Contains(ftd))
                            return loader;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the first writer that can handle a file with the extension of the given filename.
        /// </summary>
        /// <param name="fileName">The essential filename which exposes its extension.</param>
        /// <returns>The <see cref="IWriter"/> that can handle the specified <paramref name="fileName"/>,
        /// or <see langword="null"/> if not found.</returns>
        public IWriter FindWriterByExtension(string fileName)
        {
            if (fileName == null || fileName.Length == 0)
                return null;
            string extension = GetExtension(fileName);
            if (extension == null || extension == String.Empty)
                return null;
            foreach (IWriter writer in writers)
            {
                if (writer != null && writer.SupportedFileTypes.IncludesExtension(extension))
                    return writer;
            }
            return null;
        }

        /// <summary>
        /// Gets whether or not the given filename matches with the loadable extensions.
        /// </summary>
        /// <param name="fileName">The essential filename which exposes its extension.</param>
        /// <returns><see langword="true"/>, if the extension describes a supported file type, which can be loaded.</returns>
        public bool IsSupportedFileType(string fileName)
        {
            try
            {
                // Try to find corresponding loader.
                ILoader loader = FindLoaderByExtension(fileName);
                if (loader != null)
                    return true;
            }
            catch (Exception ex)
            {
                Logging.Log(this, "IsSupportedFileType(string)", ex, LoggingType.ExceptionCaught);
                return false;
            }
            return false;
        }

        #endregion

        #region Private methods...


        private static string GetExtension(string fileName)
        {
            if (PathListItem.IsNetworkPath(fileName))
            {
                int i = fileName.LastIndexOf('.');
                if (i >= 0)
                    return fileName.Substring(i, fileName.Length - i);
                return null;
            }
            else
                return Path.GetExtension(fileName);
        }

        #endregion

    }


    /// <summary>
    /// Represents a list of registered file types and manipulation methods for them.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1010:CollectionsShouldImplementGenericInterface")]
    public class IORegisterCollection : CollectionBase
    {

        /// <summary>
        /// Adds the specified <see cref="IORegister"/> to the collection.
        /// </summary>
        /// <param name="ioRegister">The <see cref="IORegister"/> to be added to the collection.</param>
        /// <returns>The index at which the <see cref="IORegister"/> has been added.</returns>
        public int Add(IORegister ioRegister)
        {
            if (ioRegister == null)
                throw new BaseArgumentNullException("ioRegister");
            return List.Add(ioRegister);
        }
        
        /// <summary>
        /// Adds the specified array of <see cref="IORegister"/> to the collection.
        /// </summary>
        /// <param name="descriptions">The collection of <see cref="IORegister"/> to be added to the collection.</param>
        public void AddRange(IORegister[] descriptions)
        {
            if (descriptions == null)
                throw new BaseArgumentNullException("descriptions");
            for (int i = 0; i < descriptions.Length; i++)
            {
                Add(descriptions[i]);
            }
        }
        
        /// <summary>
        /// Adds the specified <see cref="IORegisterCollection"/> to the collection.
        /// </summary>
        /// <param name="descriptions">The <see cref="IORegisterCollection"/> to be added to the collection.</param>
        public void Add(IORegisterCollection descriptions)
        {
            if (descriptions == null)
                throw new BaseArgumentNullException("descriptions");
            for (int i = 0; i < descriptions.Count; i++)
            {
                Add(descriptions[i]);
            }
        }
        
        /// <summary>
        /// Inserts the specified <see cref="IORegister"/> into the collection at the specified index.
        /// </summary>
        /// <param name="index">The index where the given <see cref="IORegister"/> will be added to.</param>
        /// <param name="ioRegister">The <see cref="IORegister"/> to be inserted into collection at the specified index.</param>
        public void Insert(int index, IORegister ioRegister)
        {
            if (ioRegister == null)
                throw new BaseArgumentNullException("ioRegister");
            List.Insert(index, ioRegister);
        }
        
        /// <summary>
        /// Gets whether or not the collection contains the specified <see cref="IORegister"/>.
        /// </summary>
        /// <param name="ioRegister">The <see cref="IORegister"/> to look for.</param>
        /// <returns><see langword="true"/>, if the collection contains the specified <see cref="IORegister"/>.</returns>
        public bool Contains(IORegister ioRegister)
        {
            if (ioRegister == null)
                throw new BaseArgumentNullException("ioRegister");
            return !(IndexOf(ioRegister) == -1);
        }

        /// <summary>
        /// Gets the index of the specified <see cref="IORegister"/> in the collection.
        /// </summary>
        /// <param name="ioRegister">The <see cref="IORegister"/> to search for.</param>
        /// <returns>The index of the specified <see cref="IORegister"/>.</returns>
        public int IndexOf(IORegister ioRegister)
        {
            if (ioRegister == null)
                throw new BaseArgumentNullException("ioRegister");
            for (int i = 0; i < Count; i++)
            {
                if (this[i] == ioRegister)
                    return i;
            }
            return -1;
        }
        
        /// <summary>
        /// Removes the instance of the specified <see cref="IORegister"/> from the collection.
        /// </summary>
        /// <param name="ioRegister">The <see cref="IORegister"/> to remove from the collection.</param>
        public void Remove(IORegister ioRegister)
        {
            if (ioRegister == null)
                throw new BaseArgumentNullException("ioRegister");
            List.Remove(ioRegister);
        }

        
        /// <summary>
        /// Gets the <see cref="IORegister"/> for the given <see cref="CyFileType"/> instance.
        /// </summary>
        public virtual IORegister this[CyFileType fileType]
        {
            get
            {
                int typeIndex = (int)fileType;
                if (typeIndex < 0 || typeIndex >= List.Count)
                    return null;
                IORegister register = List[typeIndex] as IORegister;
                return (register != null && register.FileType == fileType) ? register : null;
            }
        }
        
        /// <summary>
        /// Gets the <see cref="IORegister"/> for the specified custom file id.
        /// </summary>
        public virtual IORegister this[int customID]
        {
            get
            {
                if (customID < 0 || customID >= List.Count)
                    return null;
                return List[customID] as IORegister;
            }
        }
    }
}
