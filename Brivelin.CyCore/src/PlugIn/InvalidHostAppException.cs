/*
 * An exception for an invalid host application. It hands the assembly that raised it to Initialize
 * and, unless told otherwise, logs its message as soon as it is built.
 */
#region From PlugIns
using System;
using System.Reflection;

using Brivelin.PrilaZo;
#endregion

namespace Brivelin.CyCore.PlugIn
{
	#region From PlugIns

	public class InvalidHostAppException: BaseException
	{
		/// <summary>
		/// Each public constructor calls GetCallingAssembly in its initializer, so the recorded
		/// assembly is that of the code creating the exception.
		/// </summary>
		public InvalidHostAppException()
		                            : this("Invalid host application.", null, Assembly.GetCallingAssembly(), true)
		{
		}
		
		public InvalidHostAppException(string message)
		                            : this(message, null, Assembly.GetCallingAssembly(), true)
		{
		}

		public InvalidHostAppException(string message, Exception inner)
		                            : this(message, inner, Assembly.GetCallingAssembly(), true)
		{
		}

		/// <summary>
		/// Logging runs after the base constructor, so Message already holds the text passed in;
		/// only internal callers can pass false to skip the log entry.
		/// </summary>
		internal InvalidHostAppException(string message, Exception inner, Assembly sourceAssembly, bool reportException)
		                            : base(message, inner)
		{
			Initialize(sourceAssembly);
			
			if (reportException == true)
			{
				Logging.Log(null, Message, LoggingType.Exception);
			}
		}
	}
	#endregion
}
