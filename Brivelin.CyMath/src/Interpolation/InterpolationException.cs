using System;
using System.Reflection;
using Brivelin.PrilaZo;

namespace Brivelin.CyMath.Interpolation
{
    /// <summary>
    /// Public interpolation exception that indicates some mismatch in sizes,
    /// a result that is uninterpretable for the requested InterpolationType,
    /// or some other unexpected case. Refer to inner exception for the
    /// original cause of the InterpolationException. 
    /// </summary>
    [Serializable]
    public class InterpolationException : BaseException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InterpolationException"/> class.
        /// </summary>
        public InterpolationException()
            : this(string.Empty, null, Assembly.GetCallingAssembly(), true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InterpolationException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public InterpolationException(string message)
            : this(message, null, Assembly.GetCallingAssembly(), true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InterpolationException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner exception.</param>
        public InterpolationException(string message, Exception inner)
            : this(message, inner, Assembly.GetCallingAssembly(), true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InterpolationException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner exception.</param>
        /// <param name="source">The source.</param>
        /// <param name="log">if set to <c>true</c> [log].</param>
        internal InterpolationException(string message, Exception inner, Assembly source, bool log)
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
