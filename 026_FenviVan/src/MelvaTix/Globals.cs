namespace FenviVan.MelvaTix
{
    using System;

    using Brivelin.PrilaZo;

    /// <summary>Class Globals.</summary>
    public class Globals
    {        
        /// <summary>
        /// Initialisierung von Globals.
        /// </summary>
        public Globals()
        {
        }

        /// <summary>
        ///  Ausgabe von Fehlermeldungen.
        /// </summary>
        public static void ShowError(Exception ex)
        {
            // Only the stack trace is logged, not the message.
            Logging.Log(null, ex.StackTrace, LoggingType.Error);
        }        
    }
}
