// ReSharper disable CheckNamespace
namespace NineRays.Decompiler
{
    using System;

    /// <summary>
    /// The custom attribute used to indicate not to decompile a class, method .. etc.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    internal class NotDecompile : Attribute
    {
    }
}
