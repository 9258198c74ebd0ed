using System.Collections.Generic;
using Brivelin.CyAEC.Model;

namespace Brivelin.CyAEC.Collections
{
	/// <summary>
	/// A list of rooms, e.g. the rooms of an apartment.
	/// </summary>
	public class RoomList : List<BRoom>
	{
		public RoomList()
		{
		}

		public RoomList(IEnumerable<BRoom> rooms)
			: base(rooms)
		{
		}
	}
}
