using System;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;

namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>
	/// Properties of a BaseHole, with the size of a new one.
	/// </summary>
	[Serializable]
	public class BaseHoleProperties : BaseOpeningProperties
	{
		public BaseHoleProperties()
			: base(typeof(BaseHole), 0, 0.5, 0.5, 1.0)
		{
		}

		public BaseHoleProperties(BaseHoleProperties source)
			: base(source)
		{
		}

		protected BaseHoleProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public override object Clone()
		{
			return new BaseHoleProperties(this);
		}
	}
}
