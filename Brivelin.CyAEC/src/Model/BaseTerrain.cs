using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Model
{
	/// <summary>
	/// Base of the terrain surface of an environment; views that show no terrain (a plan sheet)
	/// exclude this type.
	/// </summary>
	[Serializable]
	public abstract class BaseTerrain : AECElement
	{
		protected BaseTerrain(Document doc)
			: base(doc)
		{
		}

		protected BaseTerrain(BaseTerrain source)
			: base(source)
		{
		}

		protected BaseTerrain(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
