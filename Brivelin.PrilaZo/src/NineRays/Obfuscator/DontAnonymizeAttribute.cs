using System;

namespace NineRays.Obfuscator
{
    /// <summary>
	/// 	Marks a method that the obfuscator should not obfuscate the types inside of the method.
	/// </summary>
	[AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method)]
	public class DontAnonymizeAttribute : Attribute
	{
	}
}
