/*
 * Declares an attribute that stores one name string, given at construction and read-only
 * afterwards.
 */
using System;

namespace NineRays.Obfuscator
{
	/// <summary>
	/// Without AttributeUsage it can be applied to any element, once.
	/// </summary>
	public class SpecialNameAttribute : System.Attribute
	{
		private string name = "";

		public SpecialNameAttribute(string Name)
		{
			this.name = Name;
		}

		public string Name
		{
			get
			{
				return this.name;
			}
		}
	}
}
