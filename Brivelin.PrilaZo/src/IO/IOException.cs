namespace Brivelin.PrilaZo.IO
{
	public class BaseFileLoadException : BaseException
	{
        private readonly string _fileName;

		/// <summary>
		/// Constructor for std::exception-level exceptions
		/// 
		/// Parameters:
		/// 
		/// message   : informative message describing this exception.
		/// inner     : inner exception that caused this exception to be thrown.
		/// callingAsm: assembly that threw the exception
		/// doLog     : log this exception if true
		/// </summary>
		/// 
		public BaseFileLoadException() : this(string.Empty, string.Empty, null,
											  System.Reflection.Assembly.GetCallingAssembly(),
											  true)
		{}

		public BaseFileLoadException(string message) : this(message, string.Empty, null,
															System.Reflection.Assembly.GetCallingAssembly(),
															true)
		{}

		public BaseFileLoadException(string message, System.Exception inner)
													  : this(message, string.Empty, inner,
															 System.Reflection.Assembly.GetCallingAssembly(),
															 true)
		{}

		public BaseFileLoadException(string message, string fileName) : this(message, fileName, null,
																			 System.Reflection.Assembly.GetCallingAssembly(),
																			 true)
		{}

		public BaseFileLoadException(string message, string fileName,
									 System.Exception inner)
									 : this(message, fileName, inner,
											System.Reflection.Assembly.GetCallingAssembly(),
											true)
		{}

		// Full constructor:
		//
		internal BaseFileLoadException(string message, string fileName,
									   System.Exception inner,
									   System.Reflection.Assembly callingAsm,
									   bool doLog)
			                           : base(message, inner, callingAsm, false)
		{
			_fileName = fileName;
			if (doLog)
				Logging.Log(null, Message, LoggingType.ExceptionThrown);
		}

		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder(base.ToString());
			sb.AppendFormat("File: {0}{1}", FileName, System.Environment.NewLine);
			return sb.ToString();
		}

		public string FileName
		{
			get { return _fileName; }
		}
	}

    public class BaseFileNotFoundException : BaseException
	{
		private string _fileName;

		/// <summary>
		/// Constructor for std::exception-level exceptions
		/// 
		/// Parameters:
		/// 
		/// message   : informative message describing this exception.
		/// inner     : inner exception that caused this exception to be thrown.
		/// callingAsm: assembly that threw the exception
		/// doLog     : log this exception if true
		/// </summary>
		/// 
		public BaseFileNotFoundException() : this(string.Empty, string.Empty, null,
												  System.Reflection.Assembly.GetCallingAssembly(),
												  true)
		{}

		public BaseFileNotFoundException(string message) : this(message, string.Empty, null,
															    System.Reflection.Assembly.GetCallingAssembly(),
															    true)
		{}

		public BaseFileNotFoundException(string message, System.Exception inner)
													  : this(message, string.Empty, inner,
															 System.Reflection.Assembly.GetCallingAssembly(),
															 true)
		{}

		public BaseFileNotFoundException(string message, string fileName) : this(message, fileName, null,
																				 System.Reflection.Assembly.GetCallingAssembly(),
																				 true)
		{}

		public BaseFileNotFoundException(string message, string fileName,
									     System.Exception inner)
			                             : this(message, fileName, inner,
												System.Reflection.Assembly.GetCallingAssembly(),
												true)
		{}

		// Full constructor:
		//
		internal BaseFileNotFoundException(string message, string fileName,
									   	   System.Exception inner,
									   	   System.Reflection.Assembly callingAsm,
									   	   bool doLog)
			                           	   : base(message, inner, callingAsm, false)
		{
			_fileName = fileName;
			if (doLog)
				Logging.Log(null, this.Message, LoggingType.ExceptionThrown);
		}

		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder(base.ToString());
			sb.AppendFormat("File: {0}{1}", _fileName, System.Environment.NewLine);
			return sb.ToString();
		}

		public string FileName
		{
			get { return _fileName; }
		}
	}

	/// <summary>
	/// I/O Exception with detailed callstack and logging.
	/// </summary>
	///
    public class BaseIOException : BaseException
	{
        #region Public Methods

		/// <summary>
		/// Constructor for std::exception-level exceptions
		/// 
		/// Parameters:
		/// 
		/// message   : informative message describing this exception.
		/// inner     : inner exception that caused this exception to be thrown.
		/// callingAsm: assembly that threw the exception
		/// doLog     : log this exception if true
		/// </summary>
		/// 
		public BaseIOException() : this(string.Empty, null, 
										System.Reflection.Assembly.GetCallingAssembly(),
										true)
		{}

        public BaseIOException(string message) : this(message, null, 
													   System.Reflection.Assembly.GetCallingAssembly(),
													   true)
        {}

        public BaseIOException(string message, System.Exception inner)
							 : this(message, inner, 
									System.Reflection.Assembly.GetCallingAssembly(),
									true)
        {}

		// Full constructor:
		//
		internal BaseIOException(string message, System.Exception inner, 
			       			     System.Reflection.Assembly callingAsm, bool doLog)
			                     : base(message, inner, callingAsm, false)
        {
			if (doLog)
                Logging.Log(null, Message, LoggingType.ExceptionThrown);
        }
		
        #endregion
	}
}
