namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>
	/// Sub types of windows and doors.
	/// </summary>
	public enum OpeningType
	{
		Window,
		Door
	}
}
