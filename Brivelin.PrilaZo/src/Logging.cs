/*
 * Writes log entries as text blocks to one shared writer that is created on first use. Each public
 * Log overload either takes a method name from its caller or reads it from the call stack. The
 * entry is framed by marker lines and holds a timestamp, the sender's type, the method and the
 * details, plus a stack trace at Verbose level. Exception entries add details for some exception
 * types and the whole inner-exception chain. LogSerilizationData dumps a SerializationInfo and the
 * SerializationContext. Every entry runs under the lock on typeof(LogWriter) and is bracketed by
 * InitializeLogEntries and FinalizeLogEntries.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using NineRays.Obfuscator;

namespace Brivelin.PrilaZo
{
	public sealed class Logging
	{
		private const string notAssigned = "<not assigned>";
		private const string Emphasize_Start = ">>>------------------------------";
		private const string Emphasize_Mid = ">>> {0}";
		private const string Emphasize_End = "------------------------------<<<";

		/// <summary>
		/// The private constructor prevents instances, so every member is reached statically.
		/// </summary>
		private Logging()
		{
		}

		/// <summary>
		/// The method name comes from a stack frame at a fixed depth, so the code being logged must
		/// call this overload directly.
		/// </summary>
		public static void Log(object sender, string message)
		{
			Log(sender, GetMethodName(), message, LoggingType.Unspecified);
		}

		public static void Log(object sender, string message, LoggingType logType)
		{
			Log(sender, GetMethodName(), message, logType);
		}

		public static void Log(object sender, string method, string message, LoggingType logType)
		{
			// Locking typeof(LogWriter) keeps the lines of concurrent entries from interleaving.
			// The Writer getter locks the same object, which works because Monitor locks are
			// reentrant.
			lock (typeof(LogWriter))
			{
				LogWriter writer = Writer;
				try
				{
					// InitializeLogEntries is paired with FinalizeLogEntries in the finally block,
					// so an entry is still finalized when a WriteLine throws.
					writer.InitializeLogEntries();
					writer.WriteLine(Emphasize_Start);
					writer.WriteLine(string.Format(Emphasize_Mid, DateTime.Now));
					writer.WriteLine(Emphasize_Start);
					// A null sender prints "<not assigned>" instead of throwing.
					writer.WriteLine(string.Format("Sender: {0}", sender != null ? sender.GetType().FullName : notAssigned));
					writer.WriteLine(string.Format("Method: {0}", method));
					writer.WriteLine(string.Format("Details:{0}{1}", Environment.NewLine, message));

					// Environment.StackTrace is the current thread's stack, so it includes the
					// logging frames themselves. Entries of type Information never get it, even at
					// Verbose.
					if (GlobalConfig.LoggingLevel == LoggingLevelType.Verbose && logType != LoggingType.Information)
					{
						writer.WriteLine(string.Format("StackTrace:{0}{1}", Environment.NewLine, Environment.StackTrace));
					}
					writer.WriteLine(Emphasize_End);
				}
				finally
				{
					writer.FinalizeLogEntries();
				}
			}
		}

		public static void Log(object sender, Exception exception)
		{
			Log(sender, GetMethodName(), exception, LoggingType.ExceptionCaught);
		}

		public static void Log(object sender, Exception exception, LoggingType logType)
		{
			Log(sender, GetMethodName(), exception, logType);
		}

		public static void Log(object sender, string method, Exception exception)
		{
			Log(sender, method, exception, LoggingType.ExceptionCaught);
		}

		/// <summary>
		/// The exception must be non-null, because its type is read without a check. The stack
		/// trace written below is the exception's own and is added at Verbose level whatever
		/// logType is.
		/// </summary>
		public static void Log(object sender, string method, Exception exception, LoggingType logType)
		{
			lock (typeof(LogWriter))
			{
				LogWriter writer = Writer;
				try
				{
					writer.InitializeLogEntries();
					writer.WriteLine(Emphasize_Start);
					writer.WriteLine(string.Format(Emphasize_Mid, DateTime.Now));
					writer.WriteLine(Emphasize_Start);
					writer.WriteLine(string.Format("Sender: {0}", sender != null ? sender.GetType().FullName : notAssigned));
					writer.WriteLine(string.Format("Method: {0}", method));
					writer.WriteLine(string.Format("Exception: {0}", exception.GetType().FullName));
					writer.WriteLine(string.Format("Details:{0}{1}", Environment.NewLine, exception.Message));

					// The cast result is kept so that the Verbose block further down can also
					// write FusionLog.
					FileNotFoundException fnfException = exception as FileNotFoundException;
					if (fnfException != null)
					{
						writer.WriteLine(string.Format("File: {0}", fnfException.FileName));
					}

					ReflectionTypeLoadException rtlException = exception as ReflectionTypeLoadException;
					if (rtlException != null)
					{
						// Each loader exception is formatted with ToString, so its message and its
						// own stack trace appear.
						foreach (Exception loaderException in rtlException.LoaderExceptions)
						{
							writer.WriteLine(string.Format("LoaderException: {0}", loaderException));
						}
					}

					// Inner exceptions are written after the outer details and before the stack
					// trace, one block per level.
					if (exception.InnerException != null)
					{
						WriteInnerException(exception.InnerException);
					}

					if (GlobalConfig.LoggingLevel == LoggingLevelType.Verbose)
					{
						writer.WriteLine(string.Format("StackTrace:{0}{1}", Environment.NewLine, exception.StackTrace));
						if (fnfException != null)
						{
							writer.WriteLine(string.Format("FusionLog:{0}{1}", Environment.NewLine, fnfException.FusionLog));
						}
					}
					writer.WriteLine(Emphasize_End);
				}
				finally
				{
					writer.FinalizeLogEntries();
				}
			}
		}

		/// <summary>
		/// A null info skips the entries section. The context section appears only when
		/// context.Context is a SerializationContext.
		/// </summary>
		public static void LogSerilizationData(object sender, System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			lock (typeof(LogWriter))
			{
				LogWriter writer = Writer;
				try
				{
					writer.InitializeLogEntries();
					writer.WriteLine(Emphasize_Start);
					writer.WriteLine(string.Format(Emphasize_Mid, DateTime.Now));
					writer.WriteLine(Emphasize_Start);
					writer.WriteLine(string.Format("Sender: {0}", sender != null ? sender.GetType().FullName : notAssigned));

					if (info != null)
					{
						writer.WriteLine(string.Empty);
						writer.WriteLine(string.Format("SerializationInfo ({0} entries):", info.MemberCount));
						System.Runtime.Serialization.SerializationInfoEnumerator enumerator = info.GetEnumerator();
						while (enumerator.MoveNext())
						{
							System.Runtime.Serialization.SerializationEntry entry = enumerator.Current;
							writer.WriteLine(string.Format("- {0} ({1}): {2}", entry.Name, entry.ObjectType.FullName, entry.Value));
						}
					}

					Serialization.SerializationContext iocContext = context.Context as Serialization.SerializationContext;
					if (iocContext != null)
					{
						writer.WriteLine(string.Empty);
						writer.WriteLine(string.Format("SerializationContext (FileVersion {0}.{1}) :", iocContext.FileVersionHigh, iocContext.FileVersionLow));
						if (iocContext.CurrentLoader != null)
						{
							// Loaders that implement IBrivelinLoader also print their version
							// pair. Any other loader prints only its Name.
							Brivelin.PrilaZo.IO.IBrivelinLoader versionLoader = iocContext.CurrentLoader as Brivelin.PrilaZo.IO.IBrivelinLoader;
							if (versionLoader != null)
							{
								writer.WriteLine(string.Format("Loader: {0} (v{1}.{2})", versionLoader.Name, versionLoader.VersionHigh, versionLoader.VersionLow));
							}
							else
							{
								writer.WriteLine(string.Format("Loader: {0} (no version info)", iocContext.CurrentLoader.Name));
							}
						}
						// The writer follows the same rule as the loader, using IBrivelinWriter.
						if (iocContext.CurrentWriter != null)
						{
							Brivelin.PrilaZo.IO.IBrivelinWriter versionWriter = iocContext.CurrentWriter as Brivelin.PrilaZo.IO.IBrivelinWriter;
							if (versionWriter != null)
							{
								writer.WriteLine(string.Format("Writer: {0} (v{1}.{2})", versionWriter.Name, versionWriter.VersionHigh, versionWriter.VersionLow));
							}
							else
							{
								writer.WriteLine(string.Format("Writer: {0} (no version info)", iocContext.CurrentWriter.Name));
							}
						}
					}

					writer.WriteLine(Emphasize_End);
				}
				finally
				{
					writer.FinalizeLogEntries();
				}
			}
		}

		/// <summary>
		/// Walks the chain recursively. Called with B in a chain B→C, it writes one "Inner" block
		/// for B and then one for C. It runs inside the caller's lock and uses the same writer
		/// instance.
		/// </summary>
		private static void WriteInnerException(Exception e)
		{
			if (e == null)
			{
				return;
			}

			Writer.WriteLine(string.Format("Inner:{0}[{1}]{0}{2}", Environment.NewLine, e.GetType(), e.Message));

			if (e.InnerException != null)
			{
				WriteInnerException(e.InnerException);
			}
		}

		/// <summary>
		/// Frame 0 is GetMethodName, frame 1 is the public Log overload and frame 2 is that
		/// overload's caller. So Foo.Bar calling Log(this, "x") yields "Namespace.Foo.Bar". Calling
		/// this from one more level of helper would report the helper instead.
		/// </summary>
		private static string GetMethodName()
		{
			StackTrace trace = new StackTrace();
			StackFrame frame = trace.GetFrame(2);
			MethodBase method = frame.GetMethod();
			return string.Format("{0}.{1}", method.DeclaringType.FullName, method.Name);
		}

		/// <summary>
		/// Creates a LogFileWriter on first access and returns the same instance afterwards.
		/// </summary>
		private static LogWriter Writer
		{
			get
			{
				if (writer == null)
				{
					lock (typeof(LogWriter))
					{
						writer = new LogFileWriter();
					}
				}
				return writer;
			}
		}

		private static LogWriter writer;

		/// <summary>
		/// Unlike the two-argument message overload, this one uses the caller's method name and
		/// does no stack walk.
		/// </summary>
		public static void Log(object sender, string method, string message)
		{
			Log(sender, method, message, LoggingType.Unspecified);
		}
	}
}
