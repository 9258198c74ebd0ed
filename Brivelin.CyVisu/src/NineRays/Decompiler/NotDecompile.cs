/*
 * Attribute with no members; it attaches only its presence as metadata.
 */
using System;

namespace NineRays.Decompiler;

internal class NotDecompile : Attribute
{
}
