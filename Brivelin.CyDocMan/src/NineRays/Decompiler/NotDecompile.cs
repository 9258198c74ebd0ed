/*
 * Declares an internal attribute with only an empty parameterless constructor, so applying it
 * marks a target without carrying data.
 */
using System;
namespace NineRays.Decompiler
{
    internal class NotDecompile : Attribute
    {
        public NotDecompile()
        {
        }
    }
}
