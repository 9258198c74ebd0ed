using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Model
{
	/// <summary>
	/// A node of the building model that stands at a height (a story): the elements drawn on it
	/// take their level from it.
	/// </summary>
	[Serializable]
	public abstract class AECModelNode : BaseObject
	{
		protected AECModelNode(Document doc)
			: base(doc)
		{
		}

		protected AECModelNode(AECModelNode source)
			: base(source)
		{
		}

		protected AECModelNode(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Height of the node above zero.
		/// </summary>
		public abstract double Level { get; set; }
	}
}
