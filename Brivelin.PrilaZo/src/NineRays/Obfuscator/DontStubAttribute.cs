using System;

namespace NineRays.Obfuscator
{
    /// <summary>
	/// 	Marks a method that the obfuscator should not create a stub for.
	/// </summary>
	[AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method)]
	public class DontStubAttribute : Attribute
	{
	}
}
