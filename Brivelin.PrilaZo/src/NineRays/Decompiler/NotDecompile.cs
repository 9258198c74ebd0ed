/*
 * Declares a marker attribute with no data that can be applied only to an assembly.
 */
using System;

namespace NineRays.Decompiler
{
    /// <summary>
    /// Only the attribute's presence can be detected, since it has no members.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class NotDecompile : Attribute
    {
    }
}
