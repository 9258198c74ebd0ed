using System.Reflection;

namespace Brivelin.PrilaZo
{
	/// <summary>
	/// Heissmauer-Ausnahmebehandlung für grundlegende Argument-Nullfehler.
	/// </summary>
	/// <example>
	/// Beispiel für das Standardverhalten von BaseArgumentNullException:
	/// <code>
	///		public void PrintDocument(Document input)
	///		{
	///			if(input == null)
	///				throw new BaseArgumentNullException("Der Eingabeparameter input ist null.");
	///
	///			//Etwas!
	///		}
	/// </code>
	/// </example>
	/// <remarks>
	/// 	<para>BaseArgumentNullException wird ausgelöst, um den Fehler dieser Ausnahme zu protokollieren. Es werden die Botschaft und die Argumentbezeichnung sowie der aufrufende Methodenname protokolliert. Schließlich eine Ausnahme wird ausgelöst.</para>
	/// </remarks>
	public class BaseArgumentNullException : BaseArgumentException
	{
		#region Konstruktoren

		/// <summary>
		/// Initialisiert eine neue BaseArgumentNullException-Klasseninstanz.
		/// </summary>
		public BaseArgumentNullException()
			: this(string.Empty, string.Empty, Assembly.GetCallingAssembly(), true)
		{
		}

		/// <summary>
		/// Initialisiert eine neue BaseArgumentNullException-Klasseninstanz.
		/// </summary>
		/// <param name="paramName">Der Name des Parameters, der die Ausnahme verursacht hat.</param>
		public BaseArgumentNullException(string paramName)
			: this(paramName, string.Empty, Assembly.GetCallingAssembly(), true)
		{
		}

		/// <summary>
		/// Initialisiert eine neue BaseArgumentNullException-Klasseninstanz.
		/// </summary>
		/// <param name="paramName">Der Name des Parameters, der die Ausnahme verursacht hat.</param>
		/// <param name="message">Die Fehlerbeschreibung Ausgabe.</param>
		public BaseArgumentNullException(string paramName, string message)
			: this(paramName, message, Assembly.GetCallingAssembly(), true)
		{
		}

		/// <summary>
		/// Internal <see cref="BaseArgumentException"/> Konstruktor.
		/// </summary>
		internal BaseArgumentNullException(string paramName, string message, Assembly callingAssembly, bool LogData)
			: base(message, paramName, null, callingAssembly, false)
		{
			// Passing false keeps BaseArgumentException from logging, so the message is logged
			// once, here. These string constructors take the parameter name first, the reverse of
			// BaseArgumentException. The one-string form sets only the parameter name and leaves
			// the message empty.
			if (LogData) Logging.Log(null, Message, LoggingType.ExceptionThrown);
		}
		#endregion
	}
}
