/*
 * Declares an empty marker attribute with no members or usage restrictions.
 */
namespace NineRays.Decompiler
{
    using System;

    internal class NotDecompile : Attribute
    {
    }
}
