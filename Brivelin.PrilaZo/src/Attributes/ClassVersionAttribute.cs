using System;

namespace Brivelin.PrilaZo.Attributes
{
	/// <summary>
	/// The serialization version of a class; collected by Serialization.Util into the application's
	/// class versions and written with each document.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false, Inherited = false)]
	public class ClassVersionAttribute : Attribute
	{
		private readonly int version;

		public ClassVersionAttribute(int version)
		{
			this.version = version;
		}

		public int Version
		{
			get { return version; }
		}
	}
}
