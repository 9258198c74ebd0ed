using System;
using System.Reflection;

namespace Brivelin.PrilaZo
{
	/// <summary>
	/// Heissmauer-Ausnahmebehandlung für grundlegende Null-Verweisfehler.
	/// </summary>
	/// <remarks>
	/// 	<para>BaseNullReferenceException wird ausgelöst, um den Fehler dieser Ausnahme zu protokollieren. Es werden die Botschaft und die Argumentbezeichnung sowie der aufrufende Methodenname protokolliert. Schließlich eine Ausnahme wird ausgelöst.</para>
	/// </remarks>
	public class BaseNullReferenceException : BaseException
	{
		#region Konstruktoren

        /// <summary>
        /// Initialisiert eine neue BaseNullReferenceException-Klasseninstanz.
        /// </summary>
		public BaseNullReferenceException()
			: this(string.Empty, null, Assembly.GetCallingAssembly(), true)
		{
		}

        /// <summary>
        /// Initialisiert eine neue BaseNullReferenceException-Klasseninstanz.
        /// </summary>
        /// <param name="message">Die Fehlerbeschreibung Ausgabe.</param>
        public BaseNullReferenceException(string message)
            : this(message, null, Assembly.GetCallingAssembly(), true)
		{
		}

		/// <summary>
        /// Initialisiert eine neue BaseNullReferenceException-Klasseninstanz.
		/// </summary>
		/// <param name="message">Die Fehlerbeschreibung Ausgabe.</param>
		/// <param name="inner">Ein Verweis auf die innere Ausnahme.</param>
        public BaseNullReferenceException(string message, Exception inner)
            : this(message, inner, Assembly.GetCallingAssembly(), true)
		{
		}

		/// <summary>
		/// Internal <see cref="BaseException"/> Konstruktor.
		/// </summary>
		internal BaseNullReferenceException(string message, Exception inner, Assembly callingAssembly, bool LogData)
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
