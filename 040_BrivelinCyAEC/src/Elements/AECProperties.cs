using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// Base of the properties of every building element.
	/// </summary>
	[Serializable]
	public abstract class AECProperties : BaseProperties
	{
		protected AECProperties(Type baseObjectType, int subType)
			: base(baseObjectType, subType)
		{
		}

		protected AECProperties(AECProperties source)
			: base(source)
		{
		}

		protected AECProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
