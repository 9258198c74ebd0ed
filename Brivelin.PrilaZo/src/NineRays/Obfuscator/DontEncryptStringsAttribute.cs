using System;

namespace NineRays.Obfuscator
{
    /// <summary>
	/// 	Marks a method that the obfuscator should not encrypt the strings of.
	/// </summary>
	[AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method)]
	public class DontEncryptStringsAttribute : Attribute
	{
	}
}
