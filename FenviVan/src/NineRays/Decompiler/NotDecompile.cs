/*
 * An internal attribute class with no members, so it can only serve as a marker.
 */
using System;

namespace NineRays.Decompiler
{
    class NotDecompile : Attribute
    {

    }
}
