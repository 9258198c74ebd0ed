using System;
using System.Collections.Generic;
using System.Resources;
using System.Text;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;

namespace Brivelin.CyGUI
{
    /// <summary>
    /// Item of the file type combo box in the file selecting dialogs.
    /// </summary>
    public class FileFilterComboItem
    {
        private readonly IFileTypeDescription fileType = null;
        private readonly ILoader loader = null;
        private readonly IWriter writer = null;
        private readonly string itemText = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileFilterComboItem"/> class.
        /// </summary>
        public FileFilterComboItem()
        {
            // An item built this way has no file type, loader or writer; all three stay null and
            // only the text is set.
            itemText = ResourceHelper.GetString("strFilterAllFiles");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileFilterComboItem"/> class.
        /// </summary>
        /// <param name="loaderList">The loader list.</param>
        public FileFilterComboItem(ILoaderList loaderList) : this(ComposeAllSupportedFileType(loaderList))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileFilterComboItem"/> class.
        /// </summary>
        /// <param name="fileType">The <see cref="IFileTypeDescription"/> to initialize the object with.</param>
        public FileFilterComboItem(IFileTypeDescription fileType)
        {
            if (fileType == null)
            {
                // Every typed item needs a file type because its display text is composed from it.
                throw new BaseArgumentNullException("fileType");
            }
            this.itemText = fileType.ComposeFileDialogFilterText();
            this.fileType = fileType;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileFilterComboItem"/> class.
        /// </summary>
        /// <param name="fileType">The <see cref="IFileTypeDescription"/> to initialize the object with.</param>
        /// <param name="loader">The <see cref="ILoader"/> to initialize the object with.</param>
        public FileFilterComboItem(IFileTypeDescription fileType, ILoader loader) : this(fileType)
        {
            // Loader and writer may be null; an item carries at most one of them, depending on
            // whether it is used for opening or saving.
            this.loader = loader;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileFilterComboItem"/> class.
        /// </summary>
        /// <param name="fileType">The <see cref="IFileTypeDescription"/> to initialize the object with.</param>
        /// <param name="writer">The <see cref="IWriter"/> to initialize the object with.</param>
        public FileFilterComboItem(IFileTypeDescription fileType, IWriter writer) : this(fileType)
        {
            this.writer = writer;
        }

        /// <summary>
        /// Gets the text to show on the combo box item.
        /// </summary>
        /// <value>The text.</value>
        public string Text
        {
            get { return this.itemText; }
        }

        /// <summary>
        /// Gets the file type.
        /// </summary>
        /// <value>The file type.</value>
        public IFileTypeDescription FileType
        {
            get { return this.fileType; }
        }

        /// <summary>
        /// Gets the loader.
        /// </summary>
        /// <value>The loader.</value>
        public ILoader Loader
        {
            get { return this.loader; }
        }

        /// <summary>
        /// Gets the writer.
        /// </summary>
        /// <value>The writer.</value>
        public IWriter Writer
        {
            get { return this.writer; }
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> representation of the <see cref="FileFilterComboItem"/>.
        /// </summary>
        /// <returns>
        /// A  <see cref="System.String"/> representation of the <see cref="FileFilterComboItem"/>.
        /// </returns>
        public override string ToString()
        {
            return this.itemText;
        }

        /// <summary>
        /// Composes an <see cref="IFileTypeDescription"/> with all the supported extensions in the specified loader list.
        /// </summary>
        /// <param name="loaders">The supported loaders.</param>
        /// <returns>
        /// A compound <see cref="IFileTypeDescription"/> composed of all supported extensions.
        /// </returns>
        private static IFileTypeDescription ComposeAllSupportedFileType(ILoaderList loaders)
        {
            // Extensions are collected in loader order with duplicates kept, so two loaders
            // sharing an extension list it twice. An empty loader list gives a description with no
            // extensions.
            List<string> exts = new List<string>();
            foreach (ILoader loader in loaders)
            {
                foreach (IFileTypeDescription fileType in loader.SupportedFileTypes)
                {
                    exts.AddRange(fileType.Extensions);
                }
            }
            FileTypeDescription allSupported = new FileTypeDescription(ResourceHelper.GetString("strFilterAllSupportedFiles"),
                    exts.Count);
            // The description is created with room for exts.Count entries and filled by index, so
            // the size passed in must match the count.
            for (int i = 0; i < exts.Count; i++)
            {
                allSupported.Extensions[i] = exts[i];
            }
            return allSupported;
        }
    }
}
