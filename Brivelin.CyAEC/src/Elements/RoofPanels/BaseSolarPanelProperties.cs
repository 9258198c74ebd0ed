using System;
using System.Runtime.Serialization;

namespace Brivelin.CyAEC.Elements.RoofPanels
{
	/// <summary>
	/// The properties of a solar panel (of a single panel, or of a solar plant's panels when
	/// registered for <see cref="BaseSolarPlant"/>).
	/// </summary>
	[Serializable]
	public class BaseSolarPanelProperties : BaseRoofPanelProperties
	{
		public BaseSolarPanelProperties()
			: base(typeof(BaseSolarPanel), 0)
		{
		}

		public BaseSolarPanelProperties(BaseSolarPanelProperties source)
			: base(source)
		{
		}

		protected BaseSolarPanelProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public override object Clone()
		{
			return new BaseSolarPanelProperties(this);
		}
	}
}
