/*
 * Declares an empty attribute, visible only inside this assembly, used as a marker.
 */
using System;

namespace NineRays.Decompiler
{
	internal class NotDecompile : Attribute
	{
	}
}
