using System;
using System.Reflection;
using Brivelin.PrilaZo;

namespace Brivelin.CyGUI
{
    /// <summary>
    /// The <c>ProgressAbortException</c> class is used when progress iteration calls are aborted.
    /// </summary>
    public class ProgressAbortException : BaseException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressAbortException"/> class.
        /// </summary>
        public ProgressAbortException() : this("Progress aborted.", null, Assembly.GetCallingAssembly(), true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressAbortException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public ProgressAbortException(string message) : this(message, null, Assembly.GetCallingAssembly(), true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressAbortException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="inner">The exception that is the cause of the current exception.</param>
        public ProgressAbortException(string message, Exception inner) : this(message, inner, Assembly.GetCallingAssembly(), true)
        {
        }

        /// <summary>
        /// The public constructors pass their own caller's assembly, which must be taken in each of
        /// them because Assembly.GetCallingAssembly reports the method directly calling it.
        /// </summary>
        internal ProgressAbortException(string message, Exception inner, Assembly assembly, bool log)
            : base(message, inner)
        {
            this.Initialize(assembly);
            if (log)
            {
                // Every abort logged this way is recorded as a warning, not an error, since
                // aborting progress is a requested stop.
                Logging.Log(null, this.Message, LoggingType.Warning);
            }
        }
    }
}
