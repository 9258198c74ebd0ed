/*
 * Marks an address as the owner's; it adds no fields, so copying and deserializing pass straight
 * to the base class constructors.
 */
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyAEC
{
	/// <summary>
	/// Address of the project's owner (customer).
	/// </summary>
	[Serializable]
	public class ProjectOwnerAdressData : ProjectAdressData
	{
		public ProjectOwnerAdressData()
		{
		}

		public ProjectOwnerAdressData(ProjectOwnerAdressData source)
			: base(source)
		{
		}

		protected ProjectOwnerAdressData(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public override object Clone()
		{
			// The copy constructor keeps the concrete type on clone.
			return new ProjectOwnerAdressData(this);
		}
	}
}
