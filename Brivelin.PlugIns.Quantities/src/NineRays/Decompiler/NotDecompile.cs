/*
 * Declares an empty attribute class with no members, used only as a marker.
 */
using System;

namespace NineRays.Decompiler
{
    class NotDecompile : Attribute
    {
    }
}
