/*
 * Logs each unhandled UI-thread exception as a fatal entry, with its message and stack trace, and
 * then calls the core application's Reanimate.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using Brivelin.PrilaZo;
using Brivelin.CyCore;
using Brivelin.CyApp;
using ResourceHelper = Brivelin.CyApp.ResourceHelper;

namespace ErrorHandling
{
	/// <summary>
	/// Implements the application level exception handler
	/// </summary>
	class ThreadExceptionHandler
	{
		/// <summary>
		/// Its signature matches ThreadExceptionEventHandler, so it can be attached to the Windows
		/// Forms thread exception event.
		/// </summary>
		public void OnThreadException(object sender, ThreadExceptionEventArgs e)
		{
			// The format puts two newlines after the message, then the label, then the trace, so a
			// message "X" logs as "X", a blank line, "Stack Trace:" and the trace lines.
			Logging.Log(this, "OnThreadException", string.Format("{0}{1}{1}Stack Trace:{1}{2}", e.Exception.Message, Environment.NewLine, e.Exception.StackTrace), LoggingType.Fatal);
			// Logging comes first so the failure is recorded even if Reanimate never returns.
			Brivelin.CyCore.Application.Reanimate();
		}
	
		static private DialogResult ApplicationExDialog(Exception ex)
		{
			string msg = string.Format("{0}{1}{2}{2}Stack Trace:{2}{3}", ResourceHelper.GetString("strApplicationExceptionMsg"), ex.Message, Environment.NewLine, ex.StackTrace);
			return MessageBox.Show(msg, ResourceHelper.GetString("strApplicationExceptionTitle"), MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Stop);

		}

	}
}
