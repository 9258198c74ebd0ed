namespace Brivelin.CyAEC.Elements.Floor
{
	/// <summary>
	/// Sub types of floors.
	/// </summary>
	public enum FloorType
	{
		Floor
	}
}
