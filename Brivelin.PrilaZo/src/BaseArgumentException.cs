using System;
using System.Reflection;
using System.Text;

namespace Brivelin.PrilaZo
{
	/// <summary>
	/// Heissmauer-Ausnahmebehandlung von Argumentfehlern.
	/// </summary>
	/// <example>
	/// Beispiel für das Standardverhalten von BaseArgumentException:
	/// <code>
	///		public void WriteString(string input)
	///		{
	///			if(input == string.Empty || input == null)
	///				throw new BaseArgumentException("Der Eingabeparameter darf nicht Leer sein.");
	///
	///			if(input.Length > 260)
	///				throw new BaseArgumentException("Der Eingabeparameter " + input
	///					+ " muss eine Länge von max. 260 Zeichen haben.");
	///
	///			//Etwas!
	///		}
	/// </code>
	/// </example>
	/// <remarks>
	/// 	<para>BaseArgumentException wird ausgelöst, um den Fehler dieser Ausnahme zu protokollieren. Es werden die Botschaft und die Argumentbezeichnung sowie der aufrufende Methodenname protokolliert. Schließlich eine Ausnahme wird ausgelöst.</para>
	/// </remarks>
	public class BaseArgumentException : BaseException
	{
		#region Variablen
		/// <summary>
		/// Set only by the constructors, and empty when none was given.
		/// </summary>
		private string paramName;
		#endregion

		#region Konstruktoren

		/// <summary>
		/// Initialisiert eine neue BaseArgumentException-Klasseninstanz.
		/// </summary>
		public BaseArgumentException()
			: this(string.Empty, string.Empty, null, Assembly.GetCallingAssembly(), true)
		{
		}

		/// <summary>
		/// Initialisiert eine neue BaseArgumentException-Klasseninstanz.
		/// </summary>
		/// <param name="message">Die Fehlerbeschreibung Ausgabe.</param>
		public BaseArgumentException(string message)
			: this(message, string.Empty, null, Assembly.GetCallingAssembly(), true)
		{
		}

		/// <summary>
		/// Initialisiert eine neue BaseArgumentException-Klasseninstanz.
		/// </summary>
		/// <param name="message">Die Fehlerbeschreibung Ausgabe.</param>
		/// <param name="inner">Ein Verweis auf die innere Ausnahme.</param>
		public BaseArgumentException(string message, Exception inner)
			: this(message, string.Empty, inner, Assembly.GetCallingAssembly(), true)
		{
		}

		/// <summary>
		/// Initialisiert eine neue BaseArgumentException-Klasseninstanz.
		/// </summary>
		/// <param name="message">Die Fehlerbeschreibung Ausgabe.</param>
		/// <param name="paramName">Der Name des Parameters, der die Ausnahme verursacht hat.</param>
		public BaseArgumentException(string message, string paramName)
			: this(message, paramName, null, Assembly.GetCallingAssembly(), true)
		{
		}

		/// <summary>
		/// Initialisiert eine neue BaseArgumentException-Klasseninstanz.
		/// </summary>
		/// <param name="message">Die Fehlerbeschreibung Ausgabe.</param>
		/// <param name="paramName">Der Name des Parameters, der die Ausnahme verursacht hat.</param>
		/// <param name="inner">Ein Verweis auf die innere Ausnahme.</param>
		public BaseArgumentException(string message, string paramName, Exception inner)
			: this(message, paramName, inner, Assembly.GetCallingAssembly(), true)
		{
		}

		/// <summary>
		/// Internal <see cref="BaseException"/> Konstruktor.
		/// </summary>
		internal BaseArgumentException(string message, string paramName, Exception inner, Assembly callingAssembly, bool LogData)
			: base(message, inner, callingAssembly, false)
		{
			// The public constructors pass Assembly.GetCallingAssembly(), so the assembly is that
			// of the code creating the exception. The base receives false so that it does not log.
			this.paramName = paramName;
			// Logs once, after this class's own field is set. Subclasses in turn pass false here
			// and log themselves, which keeps every exception to a single log entry.
			if (LogData) Logging.Log(null, Message, LoggingType.ExceptionThrown);
		}
		#endregion

		#region Funktionen

		/// <summary>
		/// Der Name des Parameters der die Ausnahme verursacht hat
		/// </summary>
		public string ParamName
		{
			get
			{
				return this.paramName;
			}
		}

		/// <summary>
		/// Gibt eine Zeichenfolge zurück, die die aktuelle Ausnahme darstellt zurück.
		/// </summary>
		public override string ToString()
		{
			StringBuilder messageBuffer = new StringBuilder(base.ToString());
			// Appended after the base text, for example "Parameter: count" and a line break. An
			// empty name still writes the label.
			messageBuffer.AppendFormat("Parameter: {0}{1}", this.ParamName, Environment.NewLine);
			return messageBuffer.ToString();
		}
		#endregion
	}
}
