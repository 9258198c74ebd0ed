using System;
using Brivelin.CyCore.Quantities;

namespace Brivelin.CyAEC.Model
{
	/// <summary>
	/// The quantities of a room, as the quantities pane, the room books and the quantity survey
	/// ask for them: areas and volumes by type. The room element itself (its outline) gives them.
	/// </summary>
	public abstract partial class BRoom : IAreaProvider, IVolumeProvider
	{
		/// <summary>
		/// The areas of a room: whole, net, by use (support, usable, traffic), the floor by
		/// DIN 277 and by the living-space rules (WoFlV, also without the parts below the split
		/// height), gross and the sum of the rooms.
		/// </summary>
		public enum AreaType
		{
			Full,
			Net,
			Support,
			Usable,
			Traffic,
			Floor,
			FloorWoFlV,
			FloorWoFlVWoV,
			TotalRoomArea,
			BRUTTO,
			UTTO
		}

		/// <summary>
		/// The volumes of a room: net, of its support parts, of its outline raised by its height
		/// and by DIN 277.
		/// </summary>
		public enum VolumeType
		{
			Net,
			Support,
			Contour,
			DIN277
		}

		/// <summary>
		/// Clear height in metres below which DIN 277 reports a room's floor area apart.
		/// </summary>
		public static double SplitHeightDIN277
		{
			get { return 1.5; }
		}

		/// <summary>
		/// How the room's area is bounded and counted, or null.
		/// </summary>
		public RoomAreaProperties AreaProps
		{
			get { return objectProps.GetTypedObject(typeof(RoomAreaProperties)) as RoomAreaProperties; }
		}

		public abstract double GetArea(params object[] options);

		public abstract AreaResult GetAreaResult(params object[] options);

		public abstract double GetVolume(params object[] options);

		public abstract VolumeResult GetVolumeResult(params object[] options);
	}
}
