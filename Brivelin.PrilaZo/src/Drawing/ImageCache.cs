/*
 * Reference-counted cache of images keyed by file name, shared through a singleton and guarded by
 * one lock on its dictionary. GetImageRef returns a cached entry and raises its count, or resolves
 * the name, loads the file and stores it with a count of one. CopyImageRef raises a count and
 * ReleaseImageRef lowers it, removing and disposing the image at zero or below. Images can be
 * written to a chunk and read back, and entries restored that way start with a count of zero.
 */
namespace Brivelin.PrilaZo.Drawing
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;

    using Brivelin.PrilaZo.IO;

    /// <summary>
    /// Cache of images loaded from file.
    /// </summary>
    public class ImageCache : Singleton<ImageCache>
    {
        /// <summary>
        /// The dictionary of images per file name.
        /// </summary>
        private readonly Dictionary<string, ICachedImage> _cachedImages = new Dictionary<string, ICachedImage>();

        /// <summary>
        /// Prevents a default instance of the <see cref="ImageCache"/> class from being created.
        /// </summary>
        protected ImageCache()
        {
        }

        /// <summary>
        /// Gets a reference to a cached <see cref="Image"/> for the specified file name.
        /// </summary>
        /// <param name="fileName">
        /// Name of the file.
        /// </param>
        /// <returns>
        /// The <see cref="Image"/> from the cache with the specified file name. If it
        /// does not already exist, it is loaded, cached, and returned.
        /// </returns>
        public ICachedImage GetImageRef(string fileName)
        {
            // The dictionary doubles as the lock for every method here that reads or changes
            // entries or their counts.
            lock (this._cachedImages)
            {
                ICachedImage image;
                if (this._cachedImages.TryGetValue(fileName, out image))
                {
                    // Only CachedImage instances have their count raised; any other ICachedImage
                    // stored here is returned unchanged.
                    var cachedImage = image as CachedImage;
                    if (cachedImage != null)
                    {
                        cachedImage.ReferenceCount++;
                    }

                    return image;
                }

                string absImagePath;
                // Relative names are resolved against the default paths registered for image
                // files; other names are used as the path directly.
                if (PathListItem.IsRelativePath(fileName))
                {
                    PathList pathItem = IOManager.IORegistry[CyFileType.Image].DefaultPaths;
                    absImagePath = pathItem.GetAbsolutePath(fileName);
                }
                else
                {
                    absImagePath = fileName;
                }

                // Nothing is cached on this path, so a later call for the same name tries to
                // resolve and load again.
                if (string.IsNullOrEmpty(absImagePath) || !File.Exists(absImagePath))
                {
                    return null;
                }

                var newImage = new CachedImage(fileName, absImagePath);

                // A file that exists but could not be read yields a null image, which is not
                // cached.
                if (newImage.Image == null)
                {
                    return null;
                }

                // The key is the name as passed, not the resolved path, so a relative and an
                // absolute name for one file become separate entries.
                newImage.ReferenceCount++;
                this._cachedImages.Add(fileName, newImage);
                return newImage;
            }
        }

        public ICachedImage CopyImageRef(ICachedImage cachedImage)
        {
            // Each call should be matched by one ReleaseImageRef, like a reference from
            // GetImageRef.
            var cachedImageImpl = cachedImage as CachedImage;

            if (cachedImageImpl != null)
            {
                lock (_cachedImages)
                {
                    cachedImageImpl.ReferenceCount++;
                }
            }

            return cachedImage;
        }

        public void ReleaseImageRef(ICachedImage cachedImage)
        {
            var cachedImageImpl = cachedImage as CachedImage;

            if (cachedImageImpl != null)
            {
                lock (_cachedImages)
                {
                    cachedImageImpl.ReferenceCount--;

                    // Example: GetImageRef then CopyImageRef gives 2; two releases bring it to 0,
                    // and the entry is removed and its image disposed. A restored entry starts at
                    // 0, so its first release gives -1 and removes it.
                    if (cachedImageImpl.ReferenceCount <= 0)
                    {
                        this._cachedImages.Remove(cachedImage.FileName);
                        cachedImage.Image.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Restore all images from the file chunk.
        /// </summary>
        /// <param name="theChunk">The chunk.</param>
        public void DecodeImageCacheChunk(FileChunk theChunk)
        {
            BinaryReader reader = theChunk.OpenRead();

            try
            {
                // Layout, matching CreateImageCacheChunk: a uint count, then per image a
                // length-prefixed name string, an int byte length, and that many image bytes.
                var count = (int)reader.ReadUInt32();

                for (var i = 0; i < count; i++)
                {
                    var imageName = reader.ReadString();

                    // Don't keep images with no name.
                    // Images are cached by filename...
                    bool skipImage;
                    lock (this._cachedImages)
                    {
                        // Unnamed images are skipped, and a name already cached keeps its existing
                        // entry.
                        skipImage = string.IsNullOrEmpty(imageName)
                                    || this._cachedImages.ContainsKey(imageName);
                    }

                    var length = reader.ReadInt32();

                    if (skipImage)
                    {
                        // Skipped entries still advance past their bytes, so the next read starts
                        // at the following entry's name.
                        reader.BaseStream.Position += length;
                    }
                    else
                    {
                        Image image = Image.FromStream(new MemoryStream(reader.ReadBytes(length)));

                        if (!string.IsNullOrEmpty(imageName))
                        {
                            lock (this._cachedImages)
                            {
                                // The name is checked again because the lock was released while
                                // decoding; a name added meanwhile keeps its entry and the decoded
                                // image is disposed.
                                if (this._cachedImages.ContainsKey(imageName))
                                {
                                    image.Dispose();
                                }
                                else
                                {
                                    this._cachedImages.Add(imageName, new CachedImage(imageName, image));
                                }
                            }
                        }
                    }
                }

                theChunk.Close();
            }
            catch (Exception ex)
            {
                // Entries added before the failure stay cached; the chunk is closed on both paths.
                Logging.Log(null, ex);
                theChunk.Close();
            }
        }

        /// <summary>
        /// Save all images to a chunk.
        /// </summary>
        /// <param name="cachedImages">The images.</param>
        /// <returns>The chunk, or null if it could not be written.</returns>
        public static FileChunk CreateImageCacheChunk(List<ICachedImage> cachedImages)
        {
            FileChunk chunk = null;

            try
            {
                chunk = new FileChunk(BrivelinChunkIDs.CYG_CHUNK_ID_IMAGECACHE);
                BinaryWriter writer = chunk.OpenWrite();

                writer.Write((uint)cachedImages.Count);

                foreach (ICachedImage cachedImage in cachedImages)
                {
                    writer.Write(cachedImage.FileName);
                    var memoryStream = new MemoryStream();
                    // RawFormat keeps the image's own encoded format, and only Length bytes of the
                    // buffer are written, since GetBuffer may return a larger array.
                    cachedImage.Image.Save(memoryStream, cachedImage.Image.RawFormat);
                    writer.Write((int)memoryStream.Length);
                    writer.Write(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
                    memoryStream.Close();
                }

                chunk.Close();
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex);

                // The partly written chunk is closed and disposed, and null tells the caller
                // nothing was saved.
                if (chunk != null)
                {
                    chunk.Close();
                    chunk.Dispose();
                }

                return null;
            }

            return chunk;
        }
    }
}
