/*
 * Represents a missing image file met while a document loads, carrying its file name plus a chunk
 * and foil that can be attached later. Every public constructor funnels into the internal one,
 * passing the calling assembly and asking for logging, so creating the exception writes an error
 * log entry at once. The user-facing text is built from a resource format filled with the file
 * name.
 */
using System;
using System.Reflection;
using System.Text;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;

namespace Brivelin.CyCore.Serialization {
    /// 
    /// Exception for an image file, that could not be found while loading a document.
    /// 
    public class ImageFileNotFoundException : BaseUserException, IDocumentException, IChunkedFileException {
        #region Fields
        /// <summary>
        /// Set only in the constructors; it is the empty string for the overloads that take no file
        /// name.
        /// </summary>
        private readonly string fileName;
        /// <summary>
        /// No constructor sets the chunk or the foil; both stay null until assigned through their
        /// properties.
        /// </summary>
        private FileChunk fileChunk;
        private BFoil foil;
        #endregion Fields

        #region Constructors
        public ImageFileNotFoundException()
            : this("Image file not found.", string.Empty, null, Assembly.GetCallingAssembly(), true) {
        }

        public ImageFileNotFoundException(string message)
            : this(message, string.Empty, null, Assembly.GetCallingAssembly(), true) {
        }

        public ImageFileNotFoundException(string message, Exception inner)
            : this(message, string.Empty, inner, Assembly.GetCallingAssembly(), true) {
        }

        public ImageFileNotFoundException(string message, string fileName)
            : this(message, fileName, null, Assembly.GetCallingAssembly(), true) {
        }

        public ImageFileNotFoundException(string message, string fileName, Exception inner)
            : this(message, fileName, inner, Assembly.GetCallingAssembly(), true) {
        }

        /// <summary>
        /// Assembly.GetCallingAssembly in the public overloads yields the assembly that called
        /// them, and that assembly is passed to Initialize here. With log false the exception is
        /// created without a log entry, a path reachable only from inside this assembly.
        /// </summary>
        internal ImageFileNotFoundException(string message, string fileName, Exception inner, Assembly callingAssembly, bool log)
            : base(message, string.Format(ResourceHelper.GetString("msgImageFileNotFound"), fileName), inner) {
            this.fileName = fileName;
            base.Initialize(callingAssembly);
            if (log) {
                Logging.Log(null, this.Message, LoggingType.Error);
            }
        }
        #endregion Constructors

        #region Overrides
        /// <summary>
        /// Keeps the base text and appends one FileName line ending in a newline.
        /// </summary>
        public override string ToString() {
            StringBuilder text = new StringBuilder(base.ToString());
            text.AppendFormat("FileName: {0}{1}", FileName, Environment.NewLine);
            return text.ToString();
        }
        #endregion Overrides

        #region Properties
        public string FileName {
            get {
                return fileName;
            }
        }

        public FileChunk FileChunk {
            get {
                return fileChunk;
            }
            set {
                fileChunk = value;
            }
        }

        public BFoil Foil {
            get {
                return foil;
            }
            set {
                foil = value;
            }
        }
        #endregion Properties
    }
}
