using System;

namespace NineRays.Decompiler
{
	/// <summary>
	/// A marker attribute with no members.
	/// </summary>
	class NotDecompile : Attribute
	{
	}
}
