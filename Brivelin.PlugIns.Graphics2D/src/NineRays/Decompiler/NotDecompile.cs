/*
 * Empty marker attribute; with no AttributeUsage given, it fits any target.
 */
namespace NineRays.Decompiler
{
	using System;

	class NotDecompile : Attribute 
	{
	}
}
