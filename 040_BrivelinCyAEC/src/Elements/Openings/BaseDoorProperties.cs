using System;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;

namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>
	/// Properties of a BaseDoor, with the size of a new one.
	/// </summary>
	[Serializable]
	public class BaseDoorProperties : BaseOpeningProperties
	{
		public BaseDoorProperties()
			: base(typeof(BaseDoor), 0, 0.885, 2.01, 0.0)
		{
		}

		public BaseDoorProperties(BaseDoorProperties source)
			: base(source)
		{
		}

		protected BaseDoorProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public override object Clone()
		{
			return new BaseDoorProperties(this);
		}
	}
}
