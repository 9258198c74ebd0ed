/*
 * Specializes BaseException for the AVI file code, and each public constructor records the
 * caller's assembly and asks for logging.
 */
using System;
using System.Reflection;

namespace Brivelin.PrilaZo.Drawing.AviFile
{
    public class AviFileException : BaseException
    {
        public AviFileException() : this(string.Empty, null, Assembly.GetCallingAssembly(), true) { }

        public AviFileException(string message) :
            this(message, null, Assembly.GetCallingAssembly(), true) { }

        public AviFileException(string message, Exception inner) :
            this(message, inner, Assembly.GetCallingAssembly(), true) { }

        /// <summary>
        /// Passing false stops BaseException from logging, so the entry is written here only when
        /// logException is true.
        /// </summary>
        internal AviFileException(string message, Exception inner, Assembly callingAssembly, bool logException) :
            base(message, inner, callingAssembly,false) 
        {
            if (logException)
                Logging.Log(null, this.Message, LoggingType.ExceptionThrown);
        }

    }
}
