using System;

namespace Brivelin.PrilaZo.IO
{
	/// <summary>
	/// Basic flags for PathList items.
	/// </summary>
	[Flags]
	public enum PathFlags
	{
		/// <summary>
		/// Bit flags, so a path can be both ReadOnly and Network (0x0003).
		/// </summary>
		None		= 0x00000000,
		ReadOnly	= 0x00000001,
		Network     = 0x00000002,
	}
}
