using System;
using System.Reflection;

namespace Brivelin.PrilaZo
{
	/// <summary>
	/// Heissmauer-Ausnahmebehandlung für grundlegende ungültige Operationsfehler.
	/// </summary>
	/// <remarks>
	/// 	<para>BaseInvalidOperationException wird ausgelöst, um den Fehler dieser Ausnahme zu protokollieren. Es werden die Botschaft und die Argumentbezeichnung sowie der aufrufende Methodenname protokolliert. Schließlich eine Ausnahme wird ausgelöst.</para>
	/// </remarks>
	public class BaseInvalidOperationException : BaseException
	{
		#region Konstruktoren

		/// <summary>
		/// Initialisiert eine neue BaseInvalidOperationException-Klasseninstanz.
		/// </summary>
		public BaseInvalidOperationException()
			: this(string.Empty, null, Assembly.GetCallingAssembly(), true)
		{
		}

		/// <summary>
		/// Initialisiert eine neue BaseInvalidOperationException-Klasseninstanz.
		/// </summary>
		/// <param name="message">Die Fehlerbeschreibung Ausgabe.</param>
		public BaseInvalidOperationException(string message)
			: this(message, null, Assembly.GetCallingAssembly(), true)
		{
		}

		/// <summary>
		/// Initialisiert eine neue BaseInvalidOperationException-Klasseninstanz.
		/// </summary>
		/// <param name="message">Die Fehlerbeschreibung Ausgabe.</param>
		/// <param name="inner">Ein Verweis auf die innere Ausnahme.</param>
		public BaseInvalidOperationException(string message, Exception inner)
			: this(message, inner, Assembly.GetCallingAssembly(), true)
		{
		}

		/// <summary>
		/// Internal <see cref="BaseException"/> Konstruktor.
		/// </summary>
		internal BaseInvalidOperationException(string message, Exception inner, Assembly callingAssembly, bool LogData)
			: base(message, inner, callingAssembly, false)
		{
			// The base receives false and does not log, so this line logs the message exactly
			// once. Every public constructor passes true together with the assembly of the code
			// that created the exception.
			if (LogData) Logging.Log(null, Message, LoggingType.ExceptionThrown);
		}
		#endregion
	}
}
