namespace Brivelin.CyMath
{
    using System;
    using System.Reflection;
    using Brivelin.PrilaZo;

    /// <summary>
    /// An exception that is thrown while attempting to perform geometric operations
    /// while working with invalid or non-manifold, degenerate or non-finite geometry.
    /// </summary>
    [Serializable]
    public class InvalidGeoObjectException : BaseException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidGeoObjectException"/> class.
        /// </summary>
        public InvalidGeoObjectException()
            : this(string.Empty, null, Assembly.GetCallingAssembly(), true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidGeoObjectException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public InvalidGeoObjectException(string message)
            : this(message, null, Assembly.GetCallingAssembly(), true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidGeoObjectException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner exception.</param>
        public InvalidGeoObjectException(string message, Exception inner)
            : this(message, inner, Assembly.GetCallingAssembly(), true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidGeoObjectException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner exception.</param>
        /// <param name="source">The source.</param>
        /// <param name="log">if set to <c>true</c> [log].</param>
        internal InvalidGeoObjectException(string message, Exception inner, Assembly source, bool log)
            : base(message, inner)
        {
            // Records the assembly that raised the error, taken from the public constructor's
            // caller.
            Initialize(source);
            // Public constructors always pass true, so every one of them logs the message at debug
            // level.
            if (log)
            {
                Logging.Log(null, Message, LoggingType.Debug);
            }
        }     
    }
}
