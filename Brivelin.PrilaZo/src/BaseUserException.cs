using System;
using System.Reflection;
using System.Text;

namespace Brivelin.PrilaZo
{
	/// <summary>
	/// Heissmauer-Ausnahmebehandlung für grundlegende bezüglich Nutzermeldungen Fehler.
	/// </summary>
	/// <remarks>
	/// 	<para>BaseUserException wird ausgelöst, um den Fehler dieser Ausnahme zu protokollieren. Es werden die Botschaft und die Argumentbezeichnung sowie der aufrufende Methodenname protokolliert. Schließlich wird eine Ausnahme ausgelöst.</para>
	/// </remarks>
	public class BaseUserException : BaseException
	{
		#region Variablen
		/// <summary>
		/// Empty for the parameterless, message-only and message-with-inner constructors.
		/// </summary>
		private readonly string localizedUserMessage;
		#endregion
		
		#region Konstruktoren

		/// <summary>
		/// Initialisiert eine neue BaseUserException-Klasseninstanz.
		/// </summary>
		public BaseUserException()
			: this(string.Empty, string.Empty, null, Assembly.GetCallingAssembly(), true)
		{
		}

		/// <summary>
		/// Initialisiert eine neue BaseUserException-Klasseninstanz.
		/// </summary>
		/// <param name="message">Die Fehlerbeschreibung Ausgabe.</param>
		public BaseUserException(string message)
			: this(message, string.Empty, null, Assembly.GetCallingAssembly(), true)
		{
		}

		/// <summary>
		/// Initialisiert eine neue BaseUserException-Klasseninstanz.
		/// </summary>
		/// <param name="message">Die Fehlerbeschreibung Ausgabe.</param>
		/// <param name="inner">Ein Verweis auf die innere Ausnahme.</param>
		public BaseUserException(string message, Exception inner)
			: this(message, string.Empty, inner, Assembly.GetCallingAssembly(), true)
		{
		}

		/// <summary>
		/// Initialisiert eine neue BaseUserException-Klasseninstanz.
		/// </summary>
		/// <param name="message">Die Fehlerbeschreibung Ausgabe.</param>
		/// <param name="localizedUserMessage">Der zu ändernde Ausgabe-Wert.</param>
		public BaseUserException(string message, string localizedUserMessage)
			: this(message, localizedUserMessage, null, Assembly.GetCallingAssembly(), true)
		{
		}

		/// <summary>
		/// Initialisiert eine neue BaseUserException-Klasseninstanz.
		/// </summary>
		/// <param name="message">Die Fehlerbeschreibung Ausgabe.</param>
		/// <param name="localizedUserMessage">Der zu ändernde Ausgabe-Wert.</param>
		/// <param name="inner">Ein Verweis auf die innere Ausnahme.</param>
		public BaseUserException(string message, string localizedUserMessage, Exception inner)
			: base(message, inner)
		{
			// This constructor uses the public base constructor instead of the internal path, so
			// this class makes no log call of its own for it.
			this.localizedUserMessage = localizedUserMessage;
		}

		/// <summary>
		/// Internal <see cref="BaseException"/> Konstruktor.
		/// </summary>
		internal BaseUserException(string message, string localizedUserMessage, Exception inner, Assembly callingAssembly, bool LogData)
			: base(message, inner, callingAssembly, false)
		{
			this.localizedUserMessage = localizedUserMessage;
			// The base gets false, so the message is logged here once, after the user message is
			// stored.
			if (LogData) Logging.Log(null, Message, LoggingType.ExceptionThrown);
		}
		#endregion

		#region Properties

		/// <summary>
		/// Der lesbare Ausgabewert der <see cref="BaseUserException" />.<br />
		/// Implementiert die zugrunde liegende Geschäftslogik für das <see cref="BaseUserException" /> Eigenschaft-Ausgabewert.
		/// </summary>
		public string LocalizedUserMessage
		{
			get
			{
				return this.localizedUserMessage;
			}
		}
		#endregion

		#region Funktionen

		/// <summary>
		/// Gibt eine Zeichenfolge zurück, die die aktuelle Ausnahme darstellt zurück.
		/// </summary>
		public override string ToString()
		{
			StringBuilder messageBuffer = new StringBuilder(base.ToString());
			// Added after the base text even when empty, for example "Output: " followed by a line
			// break.
			messageBuffer.AppendFormat("Output: {0}{1}", this.LocalizedUserMessage, Environment.NewLine);
			return messageBuffer.ToString();
		}
		#endregion
	}
}
