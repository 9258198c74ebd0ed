using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Model
{
	/// <summary>
	/// A room drawn on a story foil. What the model needs of it: its properties with the
	/// apartment it belongs to. The room element itself (outline, areas, volumes) is the room
	/// family's part of the class.
	/// </summary>
	[Serializable]
	public abstract partial class BRoom : AECElement
	{
		protected BRoom(Document doc)
			: base(doc)
		{
		}

		protected BRoom(BRoom source)
			: base(source)
		{
		}

		protected BRoom(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// The story whose foil holds the room, or null.
		/// </summary>
		public BStory Story
		{
			get { return ParentStory; }
		}

		public RoomProperties Props
		{
			get { return objectProps.GetTypedObject(typeof(RoomProperties)) as RoomProperties; }
		}
	}

	/// <summary>
	/// Properties of a room; the apartment is set by the apartment holding the room.
	/// </summary>
	[Serializable]
	public abstract partial class RoomProperties : AECProperties
	{
		[NonSerialized]
		private BApartment apartment;

		protected RoomProperties(Type baseObjectType, int subType)
			: base(baseObjectType, subType)
		{
		}

		protected RoomProperties(RoomProperties source)
			: base(source)
		{
			apartment = source.apartment;
		}

		protected RoomProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// The apartment the room belongs to, or null.
		/// </summary>
		public BApartment Apartment
		{
			get { return apartment; }
			set { apartment = value; }
		}
	}
}
