namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// Sub type under which the window constructions' tools and properties are registered.
	/// </summary>
	public enum ConstructionType
	{
		Normal = 0
	}
}
