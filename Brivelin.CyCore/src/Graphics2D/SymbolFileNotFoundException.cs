namespace Brivelin.CyCore.Graphics2D
{
	using System;
    using System.Reflection;
    using System.Text;
	using Brivelin.CyCore.Serialization;
	using Brivelin.PrilaZo;
    using Brivelin.PrilaZo.IO;


	/// <summary>
	/// The exception that is thrown when a visu symbol file cannot be found on the file system.
	/// </summary>
    public class SymbolFileNotFoundException : BaseUserException, IDocumentException, IChunkedFileException
	{

		//////////////////////////////////////////////////////////////////////
			
		/// <summary>
		/// The file name of the visu symbol file.
		/// </summary>
		private readonly string fileName;
        /// <summary>
        /// Chunk information.
        /// </summary>
        private FileChunk fileChunk;
        /// <summary>
        /// Foil specific data.
        /// </summary>
        private BFoil foil;


		//////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Initializes a new instance of the <see cref="SymbolFileNotFoundException"/> class.
        /// </summary>
        public SymbolFileNotFoundException() :
            this("Symbol file not found.", string.Empty, null, Assembly.GetCallingAssembly(), true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SymbolFileNotFoundException"/> class.
        /// </summary>
        /// <param name="message">Message that describes the error.</param>
        public SymbolFileNotFoundException(string message) :
            this(message, string.Empty, null, Assembly.GetCallingAssembly(), true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SymbolFileNotFoundException"/> class.
        /// </summary>
        /// <param name="message">Message that describes the error.</param>
        /// <param name="inner">The inner exception.</param>
		public SymbolFileNotFoundException(string message, Exception inner) :
			this(message, string.Empty, inner, Assembly.GetCallingAssembly(), true)
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="SymbolFileNotFoundException"/> class.
        /// </summary>
        /// <param name="message">Message that describes the error.</param>
        /// <param name="fileName">Name of the symbol file that was not found.</param>
        public SymbolFileNotFoundException(string message, string fileName) :
            this(message, fileName, null, Assembly.GetCallingAssembly(), true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SymbolFileNotFoundException"/> class.
        /// </summary>
        /// <param name="message">Message that describes the error.</param>
        /// <param name="fileName">Name of the symbol file that was not found.</param>
        /// <param name="inner">The inner exception.</param>
        public SymbolFileNotFoundException(string message, string fileName, Exception inner) :
            this(message, fileName, inner, Assembly.GetCallingAssembly(), true)
        {
        }

        /// <summary>
		/// Initializes a new instance of the <see cref="SymbolFileNotFoundException"/> class with a specified error message and a reference to the inner exception that is the cause of this exception.
		/// </summary>
        /// <param name="message">Message that describes the error.</param>
        /// <param name="fileName">Name of the symbol file that was not found.</param>
        /// <param name="inner">The inner exception.</param>
        /// <param name="assembly">An assembly where this exception was thrown.</param>
        /// <param name="log">True to log this exception, false otherwise.</param>
        internal SymbolFileNotFoundException(string message, string fileName, Exception inner,
            Assembly assembly, bool log) :
            base(message, string.Format(ResourceHelper.GetString("msgSymbolFileNotFound"), fileName), inner)
        {

            // The file name is stored before Initialize and logging run, so both can see it.
            this.fileName = fileName;

            this.Initialize(assembly);

            // Every public constructor passes true, so each instance is logged at creation as
            // information.
            if (log)
                Logging.Log(null, this.Message, LoggingType.Information);

        }


		//////////////////////////////////////////////////////////////////////
			
		///<summary>
		/// Creates and returns a string representation of the current exception.
		///</summary>
        ///
		///<returns>
		/// A string representation of the current exception.
		///</returns>
		public override string ToString()
        {
            StringBuilder builder = new StringBuilder(base.ToString());

            // The file name is added after the base text so logs show which file was missing.
            builder.AppendFormat("FileName: {0}{1}", FileName, Environment.NewLine);

            return builder.ToString();
        }


		//////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Gets the name of the visu symbol file.
        /// </summary>
        public string FileName
        {
            get { return this.fileName; }
        }


        /// <summary>
        /// Gets or sets the file chunk information.
        /// </summary>
        public FileChunk FileChunk
        {
            // Chunk and foil are set after construction, so they can be null.
            get { return this.fileChunk; }
            set { this.fileChunk = value; }
        }


        /// <summary>
        /// Gets or sets the foil specific data.
        /// </summary>
        public BFoil Foil
        {
            get { return this.foil; }
            set { this.foil = value; }
        }
    }
}
