using System;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;

namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>
	/// Properties of a BaseCutOut, with the size of a new one.
	/// </summary>
	[Serializable]
	public class BaseCutOutProperties : BaseOpeningProperties
	{
		public BaseCutOutProperties()
			: base(typeof(BaseCutOut), 0, 1.0, 2.0, 0.0)
		{
		}

		public BaseCutOutProperties(BaseCutOutProperties source)
			: base(source)
		{
		}

		protected BaseCutOutProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public override object Clone()
		{
			return new BaseCutOutProperties(this);
		}
	}
}
