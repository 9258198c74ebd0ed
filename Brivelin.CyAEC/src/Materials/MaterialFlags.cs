using System;

namespace Brivelin.CyAEC.Materials
{
	/// <summary>
	/// Switches of a building material.
	/// </summary>
	[Flags]
	public enum MaterialFlags
	{
		None = 0,
		MaterialFlagVisible = 1
	}
}
