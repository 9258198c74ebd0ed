namespace Brivelin.PrilaZo
{
	/// <summary>
	/// The kind of a log entry written through Logging.Log.
	/// </summary>
	public enum LoggingType
	{
		Unspecified,
		Information,
		Info,
		Normal,
		Debug,
		debug,
		eDebug,
		FileAndDebug,
		FUNCTION,
		Warning,
		Weakness,
		Error,
		ERROR,
		Errors,
		eError,
		kError,
		Fehler,
		ErrorMessage,
		MessageBox,
		Defect,
		Critical,
		Fatal,
		eFatalError,
		Exception,
		ExceptionCaught,
		ExceptionThrown,
		Puplication,
		my,
		All,
		eMsgAll
	}

	/// <summary>
	/// How much the application logs; read as a number from the LoggingLevel setting of App.Config.
	/// </summary>
	public enum LoggingLevelType
	{
		Release = 0,
		Verbose = 1,
		Debug = 2,
		Runtime = 3,
		Highest = 4,
		LogNothing = 5,
		None = LogNothing
	}
}
