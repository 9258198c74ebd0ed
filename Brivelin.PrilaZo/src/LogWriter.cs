using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Brivelin.PrilaZo
{
	/// <summary>
	/// Target of the entries that Logging writes: an entry is opened, written line by line and closed.
	/// </summary>
	public abstract class LogWriter
	{
		public abstract void InitializeLogEntries();

		public abstract void WriteLine(string text);

		public abstract void FinalizeLogEntries();
	}

	/// <summary>
	/// Appends the log entries to the application's log file in the local storage path.
	/// </summary>
	public class LogFileWriter : LogWriter
	{
		private readonly StringBuilder entry = new StringBuilder();

		public static string GetLogFileName()
		{
			return Path.Combine(GlobalConfig.GetLocalStoragePath(true), Path.GetFileNameWithoutExtension(Application.ExecutablePath) + ".log");
		}

		public override void InitializeLogEntries()
		{
			entry.Length = 0;
		}

		public override void WriteLine(string text)
		{
			entry.AppendLine(text);
		}

		public override void FinalizeLogEntries()
		{
			try
			{
				string fileName = GetLogFileName();
				Directory.CreateDirectory(Path.GetDirectoryName(fileName));
				File.AppendAllText(fileName, entry.ToString());
			}
			catch (Exception)
			{
				// A log that cannot be written must not break the caller.
			}
			entry.Length = 0;
		}
	}
}
