using System;

namespace NineRays.Decompiler
{
    /// <summary>
    /// NineRays.Decompiler
    /// Never decompiles the target assembly, class, method, function, or other element
    /// </summary>
    internal class NotDecompile : Attribute
    {
        /// <summary>
        /// Marker attribute with no members. Only its presence matters.
        /// </summary>
        public NotDecompile() { }
    }
}
