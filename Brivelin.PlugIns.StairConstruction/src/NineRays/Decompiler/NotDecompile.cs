/*
 * Declares an attribute with no data that can be applied to assemblies, modules and methods.
 */
namespace NineRays.Decompiler
{
	using System;

	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Module | AttributeTargets.Method)]
	class NotDecompile : Attribute { }
}
