using System;
using System.Runtime.Serialization;

namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>
	/// How a hole in a wall or a ceiling is shown in the plan: its outline, filling and edges.
	/// </summary>
	[Serializable]
	public class HoleRepresentationProperties : OpeningRepresentationProperties
	{
		public HoleRepresentationProperties(HoleType holeType)
			: base(typeof(BaseHole), (int)holeType)
		{
		}

		public HoleRepresentationProperties(HoleRepresentationProperties source)
			: base(source)
		{
		}

		protected HoleRepresentationProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public override object Clone()
		{
			return new HoleRepresentationProperties(this);
		}
	}
}
