/*
 * Declares an empty attribute type that carries no data or behavior.
 */
using System;
using System.Runtime.Versioning;

namespace NineRays.Decompiler
{
	class NotDecompile : Attribute
	{
	}
}
