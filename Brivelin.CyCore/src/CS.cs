namespace Brivelin.CyCore
{
	/// <summary>
	/// Window class styles of the view forms (Windows API CS_ values).
	/// </summary>
	[System.Flags]
	public enum CS
	{
		/// <summary>Redraws the whole window when its height changes.</summary>
		CS_VREDRAW = 0x0001,
		/// <summary>Redraws the whole window when its width changes.</summary>
		CS_HREDRAW = 0x0002,
		/// <summary>Gives each window of the class its own device context.</summary>
		CS_OWNDC = 0x0020
	}
}
