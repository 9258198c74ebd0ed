namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// Sub types under which windows and doors and their properties are registered: each is the
	/// first sub type of its own class, the one the window and door tools look up (0).
	/// </summary>
	public enum OpeningType
	{
		Window = 0,
		Door = 0
	}
}
