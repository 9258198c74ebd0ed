namespace Brivelin.CyMath
{
    using System;
    using System.Reflection;
    using Brivelin.PrilaZo;

    /// <summary>
    /// An exception that is thrown while attempting to perform path
    /// operations while working with an invalid PathGeometry.
    /// </summary>
    [Serializable]
    public class InvalidPathException : InvalidGeoObjectException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidPathException"/> class.
        /// </summary>
        public InvalidPathException()
            : this(string.Empty, null, Assembly.GetCallingAssembly(), true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidPathException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public InvalidPathException(string message)
            : this(message, null, Assembly.GetCallingAssembly(), true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidPathException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner.</param>
        public InvalidPathException(string message, Exception inner)
            : this(message, inner, Assembly.GetCallingAssembly(), true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidPathException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner.</param>
        /// <param name="source">The source.</param>
        /// <param name="log">if set to <c>true</c> [log].</param>
        internal InvalidPathException(string message, Exception inner, Assembly source, bool log)
            : base(message, inner, source, false)
        {
            // The base call passes false so the message is logged once, here, not again in the
            // base.
            if (log)
            {
                // Logs at debug level; the base constructor has already recorded the source
                // assembly.
                Logging.Log(null, Message, LoggingType.Debug);
            }
        }     
    }
}
