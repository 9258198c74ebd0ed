using System;
using System.Reflection;
using Brivelin.PrilaZo;

namespace Brivelin.CyMath
{
    /// <summary>
    /// An exception that is thrown when a 2D shape can't be built from its parameters
    /// (e.g. an extent too small for it).
    /// </summary>
    [Serializable]
    public class InvalidShapeException : InvalidGeoObjectException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidShapeException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public InvalidShapeException(string message)
            : base(message, null, Assembly.GetCallingAssembly(), false)
        {
            Logging.Log(null, Message, LoggingType.Debug);
        }
    }
}
