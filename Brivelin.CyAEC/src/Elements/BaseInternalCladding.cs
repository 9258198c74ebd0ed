using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// Base of the inner linings (a cladding on the inside of a roof or a wall): the quantities hide
	/// them with the other elements when they show the areas of a story or a room.
	/// </summary>
	[Serializable]
	public abstract class BaseInternalCladding : AECElement
	{
		protected BaseInternalCladding(Document doc)
			: base(doc)
		{
		}

		protected BaseInternalCladding(BaseInternalCladding source)
			: base(source)
		{
		}

		protected BaseInternalCladding(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
