namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// Behaviour flags an element's properties are made with; the trim cuts of RoofConsEx have none.
	/// </summary>
	[System.Flags]
	public enum ObjectBehaviorFlags
	{
		None = 0
	}
}
