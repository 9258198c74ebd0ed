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
            // The message and the stack trace are logged.
            Logging.Log(null, ex.Message + Environment.NewLine + ex.StackTrace, LoggingType.Error);
        }        
    }
}
