/*
 * An empty internal attribute class that carries no data or behavior.
 */
namespace NineRays.Decompiler
{
    using System;

    internal class NotDecompile : Attribute
    {
    }
}
