/*
 * Declares an empty internal attribute class with no members.
 */
using System;

namespace NineRays.Decompiler {

    internal class NotDecompile : Attribute {
    }
}
