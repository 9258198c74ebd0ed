using System;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Model
{
	/// <summary>
	/// The elements of a room: its floor (the floor element below it in the element tree).
	/// </summary>
	public abstract partial class BRoom
	{
		/// <summary>
		/// The room's floor: the first floor element below the room in the element tree, or null.
		/// </summary>
		public BaseFloor Floor
		{
			get
			{
				BaseObjectCollList floors = FindChildren(typeof(BaseFloor), true);
				return floors.Count > 0 ? floors[0] as BaseFloor : null;
			}
		}
	}
}
