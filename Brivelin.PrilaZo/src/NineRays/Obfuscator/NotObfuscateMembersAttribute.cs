using System;

namespace NineRays.Obfuscator
{
	/// <summary>
	/// AttributeTargets.Assembly - You can apply the Pattern to the whole assembly.
	/// </summary>
	[AttributeUsage(	AttributeTargets.Assembly, AllowMultiple=true)]
	public class NotObfuscateMembersAttribute : Attribute
	{
		private string pattern = String.Empty;

		public NotObfuscateMembersAttribute(string pattern) :
		base()
		{
			this.pattern = pattern;
		}

		public string Pattern
		{
			get
			{
				return this.pattern;
			}
		}
	}
}
