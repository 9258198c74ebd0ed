/*
 * Holds an apartment's name, enclosed flag and rooms for its properties dialog page. The copy
 * constructor and Clone both go through CopyValuesTo. Rooms are saved as guids only, so a loaded
 * instance starts with an empty Rooms list and the guids in roomGuids.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Base;
using Brivelin.CyAEC.Collections;

namespace Brivelin.CyAEC.Model
{
	/// <summary>
	/// Name of an apartment, whether it is enclosed, and its rooms. The rooms are document
	/// objects stored by guid; the apartment resolves them after loading.
	/// </summary>
	[Serializable]
	public class ApartmentProperties : BaseProperties, ICyDialogPageProvider
	{
		private bool isEnclosed = true;
		[NonSerialized]
		private RoomList rooms = new RoomList();
		/// <summary>
		/// Set only by the deserializing constructor; it stays null for new or copied properties.
		/// </summary>
		[NonSerialized]
		internal GuidCollList roomGuids;

		public ApartmentProperties()
			: base(typeof(BApartment), 0)
		{
			objectName = ResourceHelper.GetString("strDefaultApartmentName");
		}

		public ApartmentProperties(ApartmentProperties source)
			: base(source)
		{
			if (source == null)
				throw new BaseArgumentNullException("source");
			source.CopyValuesTo(this);
		}

		protected ApartmentProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			isEnclosed = info.GetBoolean("IsEnclosed");
			roomGuids = (GuidCollList) info.GetValue("Rooms", typeof(GuidCollList));
			// After loading, Rooms is an empty list rather than null until the guids are resolved.
			rooms = new RoomList();
		}

		/// <summary>
		/// False for an open apartment (e.g. a balcony area) in the room book.
		/// </summary>
		public bool IsEnclosed
		{
			get { return isEnclosed; }
			set { isEnclosed = value; }
		}

		public RoomList Rooms
		{
			get { return rooms; }
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			if (ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");
			if (ReferenceEquals(destination, this))
				return;
			ApartmentProperties props = destination as ApartmentProperties;
			if (props == null)
				throw new BaseArgumentException("Parameter 'destination' is not of type 'ApartmentProperties'.");
			props.objectName = objectName;
			props.isEnclosed = isEnclosed;
			// Gives the destination its own list, so adding or removing rooms on one instance does
			// not change the other.
			props.rooms = new RoomList(rooms);
		}

		public bool AddDialogPages(CyDialogPageArgs args)
		{
			return ModelPages.AddPage(args, new ApartmentPropertiesPage(), this);
		}

		public override object Clone()
		{
			return new ApartmentProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("IsEnclosed", isEnclosed);
			// Only each room's ObjectGuid is written under "Rooms"; on loading it comes back into
			// roomGuids, not into Rooms.
			GuidCollList guids = new GuidCollList();
			foreach (BRoom room in rooms)
				guids.Add(room.ObjectGuid);
			info.AddValue("Rooms", guids);
		}
	}
}
