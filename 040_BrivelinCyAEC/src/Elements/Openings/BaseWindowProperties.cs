using System;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;

namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>
	/// Properties of a BaseWindow, with the size of a new one.
	/// </summary>
	[Serializable]
	public class BaseWindowProperties : BaseOpeningProperties
	{
		public BaseWindowProperties()
			: base(typeof(BaseWindow), 0, 1.01, 1.26, 0.9)
		{
		}

		public BaseWindowProperties(BaseWindowProperties source)
			: base(source)
		{
		}

		protected BaseWindowProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public override object Clone()
		{
			return new BaseWindowProperties(this);
		}
	}
}
