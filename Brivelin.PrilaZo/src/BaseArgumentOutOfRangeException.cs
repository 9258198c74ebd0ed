using System;
using System.Reflection;
using System.Text;

namespace Brivelin.PrilaZo
{
	/// <summary>
	/// Wall-Ausnahmebehandlung für grundlegende Argument-außerhalbBereich-Fehler.
	/// </summary>
	/// <example>
	/// Beispiel für das Standardverhalten von BaseArgumentOutOfRangeException:
	/// <code>
	///		public void PrintDocument(Document input)
	///		{
	///			if(input.Pages.Count &lt; 1)
	///				throw new BaseArgumentOutOfRangeException("input.Pages.Count", input.Pages.Count, "Es wird eine minimale Seitenanzahl von 1 erwartet.");
	///
	///			//Etwas!
	///		}
	/// </code>
	/// </example>
	/// <remarks>
	/// 	<para>BaseArgumentOutOfRangeException wird ausgelöst, um den Fehler dieser Ausnahme zu protokollieren. Es werden die Botschaft und die Argumentbezeichnung sowie der aufrufende Methodenname protokolliert. Schließlich eine Ausnahme wird ausgelöst.</para>
	/// </remarks>
	public class BaseArgumentOutOfRangeException : BaseArgumentException
	{
		#region Variablen
		/// <summary>
		/// Null when no value was supplied, because the parameterless, one-string and two-string
		/// constructors never set it.
		/// </summary>
		private object actualValue;
		#endregion

		#region Konstruktoren

		/// <summary>
		/// Initialisiert eine neue BaseArgumentOutOfRangeException-Klasseninstanz.
		/// </summary>
		public BaseArgumentOutOfRangeException()
			: this(string.Empty, null, string.Empty, Assembly.GetCallingAssembly(), true)
		{
		}

		/// <summary>
		/// Initialisiert eine neue BaseArgumentOutOfRangeException-Klasseninstanz.
		/// </summary>
		/// <param name="paramName">Der Name des Parameters, der die Ausnahme verursacht hat.</param>
		public BaseArgumentOutOfRangeException(string paramName)
			: this(paramName, null, string.Empty, Assembly.GetCallingAssembly(), true)
		{
		}

		/// <summary>
		/// Initialisiert eine neue BaseArgumentOutOfRangeException-Klasseninstanz.
		/// </summary>
		/// <param name="paramName">Der Name des Parameters, der die Ausnahme verursacht hat.</param>
		/// <param name="message">Die Fehlerbeschreibung Ausgabe.</param>
		public BaseArgumentOutOfRangeException(string paramName, string message)
			: this(paramName, null, message, Assembly.GetCallingAssembly(), true)
		{
		}

		/// <summary>
		/// Initialisiert eine neue BaseArgumentOutOfRangeException-Klasseninstanz.
		/// </summary>
		/// <param name="paramName">Der Name des Parameters, der die Ausnahme verursacht hat.</param>
		/// <param name="actualValue">Der Wert des Arguments den die Ausnahme verursacht hat.</param>
		/// <param name="message">Die Fehlerbeschreibung Ausgabe.</param>
		public BaseArgumentOutOfRangeException(string paramName, object actualValue, string message)
			: this(paramName, actualValue, message, Assembly.GetCallingAssembly(), true)
		{
		}

		/// <summary>
		/// Internal <see cref="BaseArgumentException"/> Konstruktor.
		/// </summary>
		internal BaseArgumentOutOfRangeException(string paramName, object actualValue, string message, Assembly callingAssembly, bool LogData)
			: base(message, paramName, null, callingAssembly, false)
		{
			// Stored before the log call. The base gets false, so the exception is logged once,
			// here. The argument order is name, value, message, unlike BaseArgumentException,
			// which takes the message first.
			this.actualValue = actualValue;
			if (LogData) Logging.Log(null, Message, LoggingType.ExceptionThrown);
		}
		#endregion

		#region Funktionen
		/// <summary>
		/// Der Wert des Arguments, der die Ausnahme verursacht hat.
		/// </summary>
		public object ActualValue
		{
			get
			{
				return this.actualValue;
			}
		}

		/// <summary>
		/// Gibt eine Zeichenfolge zurück, die die aktuelle Ausnahme darstellt zurück.
		/// </summary>
		public override string ToString()
		{
			StringBuilder messageBuffer = new StringBuilder(base.ToString());
			// This blank line follows the "Parameter:" line that BaseArgumentException.ToString
			// adds. The value line appears only for a non-null value, for example "Actual value:
			// 0".
			messageBuffer.Append(Environment.NewLine);
			if (this.ActualValue != null)
			{
				messageBuffer.AppendFormat("Actual value: {0}{1}", this.ActualValue.ToString(), Environment.NewLine);
			}
			return messageBuffer.ToString();
		}
		#endregion
	}
}
