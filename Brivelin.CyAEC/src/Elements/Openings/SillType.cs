namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>
	/// The kind of a window's sill on one side: none, a sill on the wall's reveal, or a lintel
	/// laid below the window.
	/// </summary>
	public enum SillType
	{
		None,
		Sill,
		LintelBelow
	}
}
