using System;
using System.Runtime.Serialization;

namespace Brivelin.CyAEC.Elements.Ceiling
{
	/// <summary>
	/// Thickness of a ceiling and the level of its top above the story's level.
	/// </summary>
	[Serializable]
	public class BaseCeilingProperties : SlabProperties
	{
		public BaseCeilingProperties(bool instance)
			: base(typeof(BaseCeiling), 0.2, Brivelin.CyAEC.Model.StoryProperties.DefaultHeight, instance)
		{
		}

		public BaseCeilingProperties(BaseCeilingProperties source)
			: base(source)
		{
		}

		protected BaseCeilingProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public override object Clone()
		{
			return new BaseCeilingProperties(this);
		}
	}
}
