using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements.RoofPanels
{
	/// <summary>
	/// A solar plant: solar panels of one kind placed together, its properties registered as
	/// solar panel properties of this type (the solar plug-ins show their own page for them).
	/// </summary>
	[Serializable]
	public abstract class BaseSolarPlant : BaseRoofPanel
	{
		protected BaseSolarPlant(Document doc, Vector3 insertionPoint, System.Collections.IEnumerable properties, bool cloneProperties)
			: base(doc, insertionPoint, properties, cloneProperties)
		{
		}

		protected BaseSolarPlant(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
