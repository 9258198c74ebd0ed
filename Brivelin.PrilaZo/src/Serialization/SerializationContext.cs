/*
 * Carries state for one save or load: the file version pair, the active loader and writer, an
 * exception stack, a tag and a list of cached images. Logging.LogSerilizationData reads the
 * version and the loader or writer from it. Backup copies only the version, loader, writer and tag
 * into a SerializationContextBackup. BackupContext does the same for the context currently set on
 * Util.DefaultFormatter.
 */
using System.Collections.Generic;
using Brivelin.PrilaZo.Collections;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Drawing;

namespace Brivelin.PrilaZo.Serialization
{
    public class SerializationContext
    {
        #region Properties(Public)

        public int FileVersionHigh
        {
            get { return this.fileVersionHigh; }
            set { this.fileVersionHigh = value; }
        }

        public int FileVersionLow
        {
            get { return this.fileVersionLow; }
            set { this.fileVersionLow = value; }
        }

        public ILoader CurrentLoader
        {
            get { return this.loader; }
            set { this.loader = value; }
        }

        public IWriter CurrentWriter
        {
            get { return this.writer; }
            set { this.writer = value; }
        }

        public ExceptionStack CurrentBugStack
        {
            get { return this.exceptionStack; }
            set { this.exceptionStack = value; }
        }

        public object Tag
        {
            get { return this.tag; }
            set { this.tag = value; }
        }

        #endregion

        #region Members(Public)

        /// <summary>
        /// The list instance is readonly and fixed for the context's lifetime, so callers change
        /// its contents in place. It is not part of a backup.
        /// </summary>
        public List<ICachedImage> CachedImages
        {
            get { return this.cachedImages; }
        }

        /// <summary>
        /// The loader, writer and tag are copied as references. The exception stack and cached
        /// images are left out.
        /// </summary>
        public SerializationContextBackup Backup()
        {
            SerializationContextBackup backup = new SerializationContextBackup();
            backup.FileVersionHigh = this.fileVersionHigh;
            backup.FileVersionLow = this.fileVersionLow;
            backup.CurrentLoader = this.loader;
            backup.CurrentWriter = this.writer;
            backup.Tag = this.tag;
            return backup;
        }

        /// <summary>
        /// Returns null when the formatter's context object is not a SerializationContext.
        /// </summary>
        public static SerializationContextBackup BackupContext()
        {
            SerializationContext context = Util.DefaultFormatter.Context.Context as SerializationContext;
            if (context != null)
            {
                return context.Backup();
            }
            return null;
        }

        #endregion

        #region Members(Private)

        private int fileVersionHigh;
        private int fileVersionLow;
        private ILoader loader;
        private IWriter writer;
        private ExceptionStack exceptionStack;
        private object tag;

        private readonly List<ICachedImage> cachedImages = new List<ICachedImage>();

        #endregion
    }
}
