using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements.Terrain
{
	/// <summary>
	/// Base of the terrain forms that shape the terrain's surface (hills, hollows, plateaus, banks,
	/// drains, slopes, height points and lines), as against the garden elements laid into it.
	/// </summary>
	[Serializable]
	public abstract class BaseTerrainShaper : BaseTerrainElement
	{
		protected BaseTerrainShaper(Document doc, BaseTerrainElementProperties properties)
			: base(doc, properties)
		{
		}

		protected BaseTerrainShaper(BaseTerrainShaper source)
			: base(source)
		{
		}

		protected BaseTerrainShaper(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
