using System;
using System.Collections;
using System.Text;

namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// Class is used for handling error situations in a Stack.
	/// It holds all catched exceptions and composes messages
	/// for reports at the end of a process.
	/// </summary>
	public class ExceptionStack
	{
		/// <summary>
		/// Flag for process that will be aborted
		/// </summary>
		private bool processAborted;

		/// <summary>
		/// Returns true if there are errors on the stack or if the
		/// process should be aborted.
		/// </summary>
		public bool HasErrors
		{
			get {return exceptions.Count > 0 || processAborted;}
		}

		/// <summary>
		/// Gets or sets whether the process should be aborted.
		/// </summary>
		public bool ProcessAborted
		{
			get {return processAborted;}
			set {processAborted = value;}
		}

		/// <summary>
		/// Returns the exception stack.
		/// </summary>
		public Stack Exceptions
		{
			get {return exceptions;}
		}

		/// <summary>
		/// Resets the exception stack and all flags.
		/// </summary>
		public void Reset()
		{
			processAborted = false;
			exceptions.Clear();
		}

		/// <summary>
		/// Composes an end user error message from all
		/// exceptions on the stack.
		/// </summary>
		/// <param name="message">leading message text</param>
		/// <returns>composed message</returns>
		public string ComposeMessage(string message)
		{
			StringBuilder builder = new StringBuilder(message);

			builder.Append(Environment.NewLine);
			if (exceptions.Count == 0)
			{
				builder.Append(Environment.NewLine);
				builder.Append("???");
			}
			else
			{
				foreach (object error in exceptions)
				{
					Exception ex = error as Exception;

					if (ex != null)
					{
						builder.Append(Environment.NewLine);
						BaseUserException userEx = ex as BaseUserException;
						if (userEx != null)
							builder.Append(userEx.LocalizedUserMessage);
						else
							builder.Append(ex.Message);
					}
				}
			}
			return builder.ToString();
		}

		private readonly Stack exceptions = new Stack();
	} // end of class ExceptionStack
}
