using System;
using System.Net;

namespace Brivelin.PrilaZo.Net
{
    /// <summary>
    /// Eine zusätzliche erweiterte Version der WebClient-Klasse.
    /// </summary>
    public class CustomWebClient : WebClient
    {
        #region Konstanten
        /// <summary>
        /// In milliseconds, so 10000 is ten seconds.
        /// </summary>
        private const int DEFAULT_TIMEOUT = 10000;
        #endregion

        #region Variablen
        private int timeOut = DEFAULT_TIMEOUT;
        #endregion

        #region Properties

        /// <summary>
        /// Ruft das Wartezeit-Zeitlimit (in Millisekunden) der Webanfrage ab oder legt es fest.
        /// </summary>
        public int TimeOut
        {
            get
            {
                return timeOut;
            }
            set
            {
                timeOut = value;
            }
        }
        #endregion

        /// <summary>
        /// Gibt eine Webanfrage mit dem eingestellten Zeitlimit zurück.
        /// </summary>
        /// <param name="address">Die angefragte Adresse.</param>
        /// <returns>Die erzeugte <see cref="WebRequest"/>.</returns>
        protected override WebRequest GetWebRequest(System.Uri address)
        {
            WebRequest request = base.GetWebRequest(address);
            // Read each time a request is built, so a changed TimeOut takes effect from the next
            // request on.
            request.Timeout = timeOut;
            return request;
        }
    }
}
