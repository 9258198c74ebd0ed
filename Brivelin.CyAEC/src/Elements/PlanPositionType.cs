namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// Where the plan symbol of an element inserted into a wall or a ceiling is drawn relative to
	/// the plan's cut height.
	/// </summary>
	public enum PlanPositionType
	{
		below = 0,
		above = 1
	}
}
