/*
 * Declares an attribute that holds one read-only name string and can be applied only to type
 * declarations.
 */
using System;

namespace NineRays.Obfuscator
{
	/// <summary>
	/// Classes, structs, enums, interfaces and delegates are allowed; members and assemblies are
	/// not. AllowMultiple is not set, so each type takes it at most once.
	/// </summary>
	[AttributeUsage(	AttributeTargets.Class|
						AttributeTargets.Struct|
						AttributeTargets.Enum|
						AttributeTargets.Interface|
                        AttributeTargets.Delegate)]
	public class SpecialNamespaceAttribute : System.Attribute
	{
		private string name = "";

		public SpecialNamespaceAttribute(string Name)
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
