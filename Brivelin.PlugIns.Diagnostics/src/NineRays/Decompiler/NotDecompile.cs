/*
 * Defines an empty internal attribute type that carries no data.
 */
namespace NineRays.Decompiler
{
    using System;

    internal class NotDecompile : Attribute
    {
    }
}
