/*
 * Models an error for an object file that cannot be found, carrying the missing file's name plus
 * optional chunk and foil context that callers can attach after construction. Every public
 * constructor chains to the internal one, passing the calling assembly and a logging flag of true,
 * so each publicly built instance logs its message as an error.
 */
namespace Brivelin.CyCore.Graphics3D
{
    using Brivelin.CyCore.Serialization;
    using Brivelin.CyPlugIn.Application;
    using Brivelin.CyPlugIn.Scripting;
    using Brivelin.PrilaZo;
    using Brivelin.PrilaZo.IO;
    using System;
    using System.Reflection;
    using System.Text;

    [Serializable, Scriptable(ContextType.Object), Returnable]
    public class ObjectFileNotFoundException : BaseUserException, IDocumentException, IChunkedFileException
    {
        private readonly string fileName;
        /// <summary>
        /// Unlike fileName, these two stay null until set through their properties.
        /// </summary>
        private FileChunk fileChunk;
        private BFoil foil;

        public ObjectFileNotFoundException() : this("Object file not found.", string.Empty, null, Assembly.GetCallingAssembly(), true)
        {
        }

        public ObjectFileNotFoundException(string message) : this(message, string.Empty, null, Assembly.GetCallingAssembly(), true)
        {
        }

        public ObjectFileNotFoundException(string message, Exception inner) : this(message, string.Empty, inner, Assembly.GetCallingAssembly(), true)
        {
        }

        public ObjectFileNotFoundException(string message, string fileName) : this(message, fileName, null, Assembly.GetCallingAssembly(), true)
        {
        }

        public ObjectFileNotFoundException(string message, string fileName, Exception inner) : this(message, fileName, inner, Assembly.GetCallingAssembly(), true)
        {
        }

        /// <summary>
        /// The second base argument formats the "msgObjectFileNotFound" resource with fileName,
        /// which is an empty string when a constructor without a file name was used. Passing false
        /// for log builds the exception without writing a log entry.
        /// </summary>
        internal ObjectFileNotFoundException(string message, string fileName, Exception inner, Assembly callingAssembly, bool log) : base(message, string.Format(ResourceHelper.GetString("msgObjectFileNotFound"), fileName), inner)
        {
            this.fileName = fileName;
            base.Initialize(callingAssembly);
            if (log)
            {
                Logging.Log(null, this.Message, LoggingType.Error);
            }
        }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder(base.ToString());
            // Adds a line such as "FileName: a.obj" after the base text, with an empty name when
            // none was given.
            builder.AppendFormat("FileName: {0}{1}", this.FileName, System.Environment.NewLine);
            return builder.ToString();
        }

        public string FileName
        {
            get
            {
                return this.fileName;
            }
        }

        public FileChunk FileChunk
        {
            get
            {
                return this.fileChunk;
            }
            set
            {
                this.fileChunk = value;
            }
        }

        public BFoil Foil
        {
            get
            {
                return this.foil;
            }
            set
            {
                this.foil = value;
            }
        }
    }
}
