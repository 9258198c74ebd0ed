using System;
using System.Runtime.Serialization;

namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>
	/// How a cut-out of a wall is shown in the plan: its outline, filling and edges.
	/// </summary>
	[Serializable]
	public class CutOutRepresentationProperties : OpeningRepresentationProperties
	{
		public CutOutRepresentationProperties()
			: base(typeof(BaseCutOut), 0)
		{
		}

		public CutOutRepresentationProperties(CutOutRepresentationProperties source)
			: base(source)
		{
		}

		protected CutOutRepresentationProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public override object Clone()
		{
			return new CutOutRepresentationProperties(this);
		}
	}
}
