/*
 * Data-free marker attribute; without AttributeUsage, it fits any target, once each.
 */
using System;

namespace NineRays.Decompiler
{
    class NotDecompile : Attribute
    {
    }
}
