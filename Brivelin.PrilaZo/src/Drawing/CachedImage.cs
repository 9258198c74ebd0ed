namespace Brivelin.PrilaZo.Drawing
{
    using System.Drawing;

    /// <summary>
    /// Private implementation of a cached image.
    /// </summary>
    internal class CachedImage : ICachedImage
    {
        /// <summary>
        /// The file name
        /// </summary>
        private readonly string _fileName;

        /// <summary>
        /// The image
        /// </summary>
        private readonly Image _image;

        /// <summary>
        /// The reference count for pointers returned via GetImageRef.
        /// </summary>
        private int _refCount;

        /// <summary>
        /// Initializes a new instance of the <see cref="CachedImage"/> class.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="filePath">
        /// The path of the image file to read.
        /// </param>
        public CachedImage(string fileName, string filePath)
        {
            // This reads the file now. If Image ends up null, ImageCache.GetImageRef does not
            // cache the entry.
            this._fileName = fileName;
            this._image = IconUtils.ReadImageFromFile(filePath);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CachedImage"/> class.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="image">The image.</param>
        internal CachedImage(string fileName, Image image)
        {
            // Used when restoring from a chunk: the image is already decoded and the count starts
            // at 0.
            this._fileName = fileName;
            this._image = image;
        }

        /// <summary>
        /// Gets the name of the file.
        /// </summary>
        /// <value>The name of the file.</value>
        public string FileName
        {
            get { return this._fileName; }
        }

        /// <summary>
        /// Gets the image.
        /// </summary>
        /// <value>The image.</value>
        public Image Image
        {
            get { return this._image; }
        }

        /// <summary>
        /// Gets or sets the reference count.
        /// </summary>
        /// <value>The reference count.</value>
        public int ReferenceCount
        {
            get { return this._refCount; }
            // There is no range check. ImageCache adds and subtracts here and treats 0 or below as
            // released.
            set { this._refCount = value; }
        }
    }
}
