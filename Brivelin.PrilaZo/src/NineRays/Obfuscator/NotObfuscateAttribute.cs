/*
 * Declares a member-less attribute whose only information is its presence.
 */
using System;

namespace NineRays.Obfuscator
{
	/// <summary>
	/// Without AttributeUsage it takes the default targets, which allow any element once.
	/// </summary>
	public class NotObfuscateAttribute : System.Attribute
	{
	}
}
